/*
 * Marked for installer tools; the designer part installs the service under LocalSystem with its
 * display name.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace QuantumCloudBackupService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }


    

}
