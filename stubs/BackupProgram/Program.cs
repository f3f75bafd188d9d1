// Stand-in for "Quantum Cloud Backup.exe", the backup program that QuantumCloudBackupService starts with
// "<task id> <schedule row id>" (the program itself is not in this repository). It records the two
// arguments as one line in calistirilan_gorevler.txt beside itself and exits.
using System;
using System.IO;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        string klasor = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        // Two tasks due together start two copies: a lock file, created exclusively, keeps their lines whole.
        string kilit = Path.Combine(klasor, "calistirilan_gorevler.lock");
        for (int deneme = 0; ; deneme++)
        {
            try
            {
                using (new FileStream(kilit, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    File.AppendAllText(Path.Combine(klasor, "calistirilan_gorevler.txt"), string.Join(" ", args) + Environment.NewLine);
                return;
            }
            catch (IOException) when (deneme < 200)
            {
                Thread.Sleep(50);
            }
        }
    }
}
