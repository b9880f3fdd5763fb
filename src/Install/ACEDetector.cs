using System;
using System.IO;

namespace welsaRio.Install
{
	/// <summary>
	/// The exe used to detect if and what version of ACE is installed.
	/// See MiscUtil.FindACEProvider() 
	/// </summary>
	public class ACEDetector
	{					
		static string bitnessFile = null;
		
		/// <summary>
		/// The path is chosen once: TEMP, then TMP, then the working directory.
		/// </summary>
		static string GetBitnessFile(){
			if(bitnessFile == null) {
				string tempDir = Environment.GetEnvironmentVariable("TEMP");				
				if(tempDir == null) {
					tempDir = Environment.GetEnvironmentVariable("TMP");					
				}
				if(tempDir == null) {
					tempDir = Environment.CurrentDirectory;
				}
				bitnessFile =  Path.Combine(tempDir, "bitness.txt");
			}
			return bitnessFile;
		}
	  
	  	//Detect if ACE is installed. The bitness of the installed provider ("32" or "64",
	  	//empty if none) is written to the bitness.txt file. The exit code is always 0.
		public static int Main(string[] args) {

			// Unlike GetBitnessFile, this uses TEMP with no fallback, so Path.Combine throws when
			// TEMP is unset.
			using(StreamWriter sw 
				= new StreamWriter(Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "log.txt"), true)){

				bool is64bitProcess = Environment.Is64BitProcess;
				sw.WriteLine( System.Reflection.Assembly.GetExecutingAssembly().FullName );
				sw.WriteLine("bitness=" + is64bitProcess);
				
					//Once we know if we are running as 32 or 64 bit, no need to call this method
				//again. The file is used to store state as one run of this EXE is 64bits and the
				//other is 32 bits. 
				string existingBitness = is64bitProcess ? null : GetBitness();				
				// The 32-bit run stops early when the 64-bit run already recorded a provider; an
				// empty file still lets it check.
				if(existingBitness != null && existingBitness.Trim().Length > 0) {
					return 0;
				}
										
				// A failed lookup leaves the file unchanged and is only logged; the exit code is
				// still 0.
				try {
					string provider = welsaRio.Util.MiscUtil.FindACEProvider();
					sw.WriteLine("provider=" + provider);
					if(provider != null) {
						if(is64bitProcess) {
							SetBitness("64");
						} else {
							SetBitness("32");
						}
					} else {
						// An empty result is written so a previous run's value does not remain.
						SetBitness("");
					}
				} catch (System.Exception e) {
					sw.WriteLine(e);
				}
					
				return 0;
			} 
		}
		
		//Save the results.
		static void SetBitness(string bitness) {
			System.IO.File.WriteAllText(GetBitnessFile(), bitness);
		}
		
		//Read the saved results.
		static string GetBitness() {
			string bitnessFile = GetBitnessFile();
			if(!File.Exists(bitnessFile)) {
				return null;
			}
			return File.ReadAllText(bitnessFile);
		}				
	}
}
