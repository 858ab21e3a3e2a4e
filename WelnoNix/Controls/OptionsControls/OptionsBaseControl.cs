using System.Windows.Forms;
using WelnoNix.Settings;

namespace WelnoNix.Controls.OptionsControls
{
    /// <summary>
    /// Base of the option pages: each page edits the application settings it is given.
    /// </summary>
    public class OptionsBaseControl : UserControl
    {
        protected ApplicationSettings settings;

        public OptionsBaseControl(ref ApplicationSettings appSettings)
        {
            settings = appSettings;
        }
    }
}
