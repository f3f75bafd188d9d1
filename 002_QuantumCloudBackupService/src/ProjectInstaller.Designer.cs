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
            this.QuantumCloudBackupService = new System.ServiceProcess.ServiceProcessInstaller();
            this.QuantumCloudBackupServiceIstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // QuantumCloudBackupService
            // 
            this.QuantumCloudBackupService.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.QuantumCloudBackupService.Password = null;
            this.QuantumCloudBackupService.Username = null;
            // 
            // QuantumCloudBackupServiceIstaller
            // 
            this.QuantumCloudBackupServiceIstaller.Description = "Quantum Bulut Yedekleme Hizmeti";
            this.QuantumCloudBackupServiceIstaller.DisplayName = "Quantum CloudBackup Service";
            this.QuantumCloudBackupServiceIstaller.ServiceName = "Quantum CloudBackup Service";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.QuantumCloudBackupService,
            this.QuantumCloudBackupServiceIstaller});

        }
        #endregion
        private System.ServiceProcess.ServiceProcessInstaller QuantumCloudBackupService;
        private System.ServiceProcess.ServiceInstaller QuantumCloudBackupServiceIstaller;
    }


}
