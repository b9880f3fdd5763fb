/*
 * Contract for a settings panel: read and write its values as a keyed map, validate them, show and
 * hide.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace welsaRio.DataSynchronizer
{
    interface IConfigPanel
    {
        Dictionary<String, Object> getConfig();
        void setConfig(Dictionary<String, Object> config);
        Boolean validate();
        void show();
        void hide();
    }
    
}
