using System.ServiceProcess;
namespace QuantumCloudBackupService
{
    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.QuantumCloudBackupServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.QuantumCloudBackupServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // QuantumCloudBackupServiceProcessInstaller
            // 
            this.QuantumCloudBackupServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.QuantumCloudBackupServiceProcessInstaller.Password = null;
            this.QuantumCloudBackupServiceProcessInstaller.Username = null;
            // 
            // QuantumCloudBackupServiceInstaller
            // 
            this.QuantumCloudBackupServiceInstaller.Description = "Quantum Bulut Yedekleme Hizmeti";
            this.QuantumCloudBackupServiceInstaller.DisplayName = "Quantum CloudBackup Service";
            this.QuantumCloudBackupServiceInstaller.ServiceName = "Quantum CloudBackup Service";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.QuantumCloudBackupServiceProcessInstaller,
            this.QuantumCloudBackupServiceInstaller});

        }
        #endregion
        private System.ServiceProcess.ServiceProcessInstaller QuantumCloudBackupServiceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller QuantumCloudBackupServiceInstaller;
    }


}
