/*
 * Reads, checks and stores the user name and password used to sign in to the upload server. The
 * password is kept in the registry only as CryptoUtil output and is decrypted on read.
 * Verification posts both values under the USER_NAME and PASSWORD keys as a verifyCredentials
 * command.
 */
using System;
using System.Collections.Generic;
using log4net;
using Microsoft.Win32;
using welsaRio.uploader;

namespace welsaRio.Util
{
    class CredentialUtil
    {
        /// <summary>
        /// These keys name the form fields sent to the server; executeCmd also passes PASSWORD to
        /// ToMapString when it logs parameters.
        /// </summary>
        public static readonly String PASSWORD = "PASSWORD";
        public static readonly String USER_NAME = "USER_NAME";

        public static List<String> GetCredentialsFromRegistry()
        {
            String username = (String)RegUtil.GetRegistryValue(RegUtil.RV_USERNAME);
            String password = null;
            byte[] encryptedPassword = (byte[])RegUtil.GetRegistryValue(RegUtil.RV_ENCRYPTED_PASSWORD);
            if (encryptedPassword != null)
            {
                password = CryptoUtil.DecryptToString(encryptedPassword);
            }

            // The order is fixed: index 0 is the user name and index 1 the password, which
            // login(List) relies on. Either entry is null when its registry value is absent.
            return new List<String>() { username, password };
        }

        public static Dictionary<String, Object> VerifyCredentials(string username, string password)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add(CredentialUtil.USER_NAME, username);
            parameters.Add(CredentialUtil.PASSWORD, password);

            return FileUploaderHelper.executeCmd(null, FileUploaderHelper.POST, FileUploaderHelper.VERIFY_CREDENTIALS, parameters);
        }

        public static void SaveCredentialsToRegistry(string username, string password)
        {
            RegUtil.SetRegistryValue(RegUtil.RV_USERNAME, username);
            RegUtil.SetRegistryValue(RegUtil.RV_ENCRYPTED_PASSWORD, CryptoUtil.Encrypt(password));
        }
    }
}
