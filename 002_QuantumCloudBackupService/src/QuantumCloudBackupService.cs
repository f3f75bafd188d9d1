/*
 * Runs a Windows service that every ten seconds compares the current time with the schedule rows
 * of TBLZAMANLAMA in ProgressDb.mdb. When a row is due, it launches the backup program with that
 * row's task id and schedule id. OnStart loads the rows into tabloGorevZamanlari and starts the
 * timer. Each tick stops the timer, lets GorevZamankontrol walk the rows, and restarts it, so
 * checks run one at a time. GorevCalistir stamps the row's CALISIYORZAMANI with the current time
 * and reloads the table, and that stamp is what keeps a row from running twice on the same day.
 * Status and error lines go to daily text files through Logyaz.
 */
using System;
using System.ServiceProcess;
using System.Timers;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using Kutuphanem;

namespace QuantumCloudBackupService
{
    public partial class QuantumCloudBackupService : ServiceBase
    {
        /// <summary>
        /// Created in OnStart and set to null in OnStop; Timer_Elapsed and GorevZamankontrol test
        /// it for null before restarting it, which is how a stopped service keeps a late tick from
        /// starting it again.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Snapshot of all TBLZAMANLAMA rows that the schedule checks read; it is never edited in
        /// place but replaced by a freshly filled table in OnStart, GorevCalistir and at the end of
        /// a pass.
        /// </summary>
        DataTable tabloGorevZamanlari;
        /// <summary>
        /// When this is true at the end of GorevZamankontrol, the table is re-read and the flag
        /// cleared; nothing in this class sets it to true.
        /// </summary>
        public static bool GorevTablosuGuncellenecek = false;
        public QuantumCloudBackupService()
        {
            InitializeComponent();
        }
        protected override void OnStart(string[] args)
        {
            string exeYolu = System.Reflection.Assembly.GetExecutingAssembly().Location;
            FileInfo fi = new FileInfo(exeYolu);
            string klasor = fi.DirectoryName;
            // The service executable sits in a Servis subfolder, and removing \Servis gives the
            // application folder, e.g. C:\App\Servis becomes C:\App, where ProgressDb.mdb and the
            // backup program are looked for; Replace removes every occurrence, not just the last
            // folder.
            klasor = klasor.Replace("\\Servis","");
            // Called before the first table fill, with the database file from the application
            // folder.
            mytype.oledbbaglantiayarla(klasor + "\\ProgressDb.mdb", "<database-password>");
            tabloGorevZamanlari = new DataTable();
            // Loaded once here; later edits to TBLZAMANLAMA are seen only after GorevCalistir runs
            // a task or GorevTablosuGuncellenecek asks for a reload.
            Datatable_islem.data_table_doldur_ole_d_source_met(tabloGorevZamanlari, "SELECT * FROM TBLZAMANLAMA");
            
            Logyaz(ServiceName + " Servis Başladı.", false, null);

            // Timer oluşturun ve özellikleri ayarlayın:
            timer = new Timer();
            // Several ticks fall in the same minute, so repeats within a day are stopped by
            // CALISIYORZAMANI, not by this interval.
            timer.Interval = 10000; // 10 Saniye periyotlar ile zaman kontrol edilecek.
            timer.AutoReset = true; // Geri çağıran çalışmayı bitirdikten sonra yine çağırması tamamen bitene kadar tekrar çalıştırabilmesi için.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);//timer_elapsed görevi timerımıza yaptıracaz..
            timer.Start();

            Logyaz(ServiceName + " Zamanlayıcı Başladı..", false, null);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timer is stopped here and restarted only at the end of
        /// GorevZamankontrol, so two checks never overlap even with AutoReset on. A pass that fails
        /// is written to the error log and the timer restarted, so later tasks still start.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Reads the field once, so OnStop setting it to null between the check and Stop cannot
            // make this call fail.
            Timer zamanlayici = timer;
            // A tick already queued when the service stopped finds no timer and does nothing.
            if (zamanlayici == null) return;
            Logyaz(ServiceName + " Zamanlayıcı Çalıştı..", false, null);
            zamanlayici.Stop();
            
            try
            {
                // Kontroller burada yapılacak.
                GorevZamankontrol(DateTime.Now);
            }
            catch (Exception ex)
            {
                // Passes the exception itself, because with hata set Logyaz writes ex.ToString()
                // and ignores the message.
                Logyaz(ex.Message, true, ex);
                // A successful pass restarts the timer inside GorevZamankontrol; this covers a
                // pass that threw before reaching that point.
                if (timer != null) timer.Start();
            }
        }

        /// <summary>
        /// Stop before clearing the field; an Elapsed call already queued then finds it null and
        /// returns.
        /// </summary>
        protected override void OnStop()
        {
            timer.Stop();
            timer = null;
            Logyaz(ServiceName + " Servis Durduruldu.", false, null);
        }




        /// <summary>
        /// Checks every schedule row against zaman, the moment the tick fired. PERYOT chooses the
        /// rule: 0 is a day of the month, 1 is chosen weekdays, 2 is every day, and any other value
        /// never runs. A row runs at most once per calendar day, because a run stamps
        /// CALISIYORZAMANI and the reloaded table carries that date into the next pass.
        /// </summary>
        private void GorevZamankontrol(DateTime zaman)
        {
            // The Rows collection is taken once here, so when GorevCalistir swaps in a new table
            // mid-loop the loop goes on over the old rows, and each row is still visited once per
            // pass.
            foreach (DataRow drAraclarOku in tabloGorevZamanlari.Rows)
            {
                int yedekgorevid = 0;
                try
                {
                    // An empty or non-numeric id is left as 0 and is still passed on if the row
                    // runs.
                    yedekgorevid = Convert.ToInt32(drAraclarOku["YEDEKGOREVID"].ToString());
                }
                catch
                {
                }
                int gorevzamanid = 0;
                try
                {
                    gorevzamanid = Convert.ToInt32(drAraclarOku["ID"].ToString());
                }
                catch
                {
                }

                string peryot = drAraclarOku["PERYOT"].ToString();
                string zamandeger = drAraclarOku["ZAMANDEGER"].ToString();
                // An empty or unparsable ZAMAN stays DateTime.MinValue, whose hour and minute are
                // 0, so such a row is treated as due at 00:00.
                DateTime dtzaman = DateTime.MinValue;
                try
                {
                    dtzaman = Convert.ToDateTime(drAraclarOku["ZAMAN"].ToString());
                }
                catch
                {
                }
                // An unparsable BASLANGIC leaves MinValue, which sets no lower bound on the
                // monthly rule.
                DateTime dtbaslangic = DateTime.MinValue;
                try
                {
                    dtbaslangic = Convert.ToDateTime(drAraclarOku["BASLANGIC"].ToString());
                }
                catch
                {
                }
                string bitissonsuz = drAraclarOku["BITISSONSUZ"].ToString();
                // Used only by the monthly rule; an unparsable BITIS leaves MinValue, which no
                // current time is at or before, so that row never runs.
                DateTime dtbitis = DateTime.MinValue;
                try
                {
                    dtbitis = Convert.ToDateTime(drAraclarOku["BITIS"].ToString());
                }
                catch
                {
                }
                // GUN1 to GUN7 are the weekday flags for the weekly rule, Monday to Sunday in that
                // order; only the exact string 1 switches a day on.
                string gun1 = drAraclarOku["GUN1"].ToString();
                string gun2 = drAraclarOku["GUN2"].ToString();
                string gun3 = drAraclarOku["GUN3"].ToString();
                string gun4 = drAraclarOku["GUN4"].ToString();
                string gun5 = drAraclarOku["GUN5"].ToString();
                string gun6 = drAraclarOku["GUN6"].ToString();
                string gun7 = drAraclarOku["GUN7"].ToString();
                // A row that has never run, or whose value does not parse, keeps MinValue; its
                // date is never today, so it counts as not yet run.
                DateTime dtcalisiyorzamani = DateTime.MinValue;
                try
                {
                    dtcalisiyorzamani = Convert.ToDateTime(drAraclarOku["CALISIYORZAMANI"].ToString());
                }
                catch
                {
                }
                // Monthly rule: between BASLANGIC and BITIS inclusive, on the day whose number
                // equals ZAMANDEGER, at the first tick of that day, since no time of day is
                // checked. The match is on text, so ZAMANDEGER 5 fires on the 5th but 05 never
                // does, and 31 never fires in a 30-day month.
                if (peryot == "0")
                {
                    if((zaman >= dtbaslangic) && (zaman <= dtbitis))
                    {
                        if (zaman.Day.ToString() == zamandeger)
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                GorevCalistir(yedekgorevid, gorevzamanid);
                            }
                        }
                    }
                }
                else if (peryot == "1")
                {
                    // Weekly rule: only the block for today's weekday can match, so a row runs at
                    // most once per pass.
                    if (zaman.DayOfWeek == DayOfWeek.Monday)
                    {
                        if (gun1 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                // Together the two branches mean the hour equals ZAMAN's hour and
                                // the minute is at or past ZAMAN's minute. For ZAMAN 14:30 the row
                                // runs at the first tick from 14:30:00 to 14:59:59; if no tick
                                // lands in that window, for example because the service was
                                // stopped, the day is skipped rather than caught up later.
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                    if (zaman.DayOfWeek == DayOfWeek.Tuesday)
                    {
                        if (gun2 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                    if (zaman.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        if (gun3 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                    if (zaman.DayOfWeek == DayOfWeek.Thursday)
                    {
                        if (gun4 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                    if (zaman.DayOfWeek == DayOfWeek.Friday)
                    {
                        if (gun5 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                    if (zaman.DayOfWeek == DayOfWeek.Saturday)
                    {
                        if (gun6 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                    if (zaman.DayOfWeek == DayOfWeek.Sunday)
                    {
                        if (gun7 == "1")
                        {
                            if (dtcalisiyorzamani.Date != zaman.Date)
                            {
                                if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                                else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                                {
                                    GorevCalistir(yedekgorevid, gorevzamanid);
                                }
                            }
                        }
                    }
                }
                else if (peryot == "2")
                {
                    // Daily rule: the same hour-and-minute window as the weekly rule, on every
                    // day, with no BASLANGIC or BITIS bounds.
                    if (dtcalisiyorzamani.Date != zaman.Date)
                    {
                        if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute == zaman.Minute))
                        {
                            GorevCalistir(yedekgorevid, gorevzamanid);
                        }
                        else if ((dtzaman.Hour == zaman.Hour) && (dtzaman.Minute < zaman.Minute))
                        {
                            GorevCalistir(yedekgorevid, gorevzamanid);
                        }
                    }
                }
            }
            // Checked once after the loop, so a requested reload serves the next pass; a pass that
            // throws earlier leaves the flag set and the reload happens on a later successful
            // pass.
            if (GorevTablosuGuncellenecek == true)
            {
                GorevTablosuGuncellenecek = false;
                tabloGorevZamanlari = new DataTable();
                Datatable_islem.data_table_doldur_ole_d_source_met(tabloGorevZamanlari, "SELECT * FROM TBLZAMANLAMA");
            }
            // Restarts the timer stopped in Timer_Elapsed, unless the service stopped meanwhile; the
            // next check comes 10 seconds after this point.
            if (timer != null) timer.Start();
            Logyaz(ServiceName + " Zamanlayıcı Yeniden Çalıştı..", false, null);
        }





        /// <summary>
        /// Marks schedule row gorevzamanid as run now, reloads the table so the next pass sees that
        /// mark, then starts the backup program for task id. The stamp comes before the launch, so
        /// a launch that throws still leaves the row marked for today, and the row is not tried
        /// again until its next due day.
        /// </summary>
        private void GorevCalistir(int id, int gorevzamanid)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "UPDATE TBLZAMANLAMA SET CALISIYORZAMANI=@P1  WHERE ID =" + gorevzamanid.ToString();
            // DateTime.Now is stored rather than the tick's time; only its date matters to the
            // checks.
            cmd.Parameters.Add("@P1", OleDbType.Date).Value = DateTime.Now;
            if (oledbsorgularım.olekomutcalistir_komutnesne_durum(cmd, true))
            {
            }

            // Replaces the field, not the rows GorevZamankontrol is walking, so the current pass
            // is unaffected.
            tabloGorevZamanlari = new DataTable();
            Datatable_islem.data_table_doldur_ole_d_source_met(tabloGorevZamanlari, "SELECT * FROM TBLZAMANLAMA");
       

            // çalıştırmadır görevleri..
            string exeYolu = System.Reflection.Assembly.GetExecutingAssembly().Location;
            FileInfo fi = new FileInfo(exeYolu);
            string klasor = fi.DirectoryName;
            klasor = klasor.Replace("\\Servis", "");
            Process yedekProgrami=new Process();
            yedekProgrami.StartInfo.FileName = klasor + "\\Quantum Cloud Backup.exe";
            // Arguments are the task id, then the schedule row id, separated by a space:
            // YEDEKGOREVID 7 and ID 12 give 7 12.
            yedekProgrami.StartInfo.Arguments = id.ToString()+" "+gorevzamanid.ToString();
            yedekProgrami.StartInfo.RedirectStandardOutput = true;
            yedekProgrami.StartInfo.UseShellExecute = false;
            yedekProgrami.StartInfo.CreateNoWindow = true;
            // Start returns without waiting for the backup to finish, so several due rows in one
            // pass each get their own process.
            yedekProgrami.Start();

            Logyaz(id.ToString() + " Görevi Çalışmaya Gönderildi .", false, null);
        }





        /// <summary>
        /// Writes one line to a per-day file in a Loglar folder beside the service executable;
        /// unlike OnStart it does not strip \Servis from the folder. File names end in
        /// year_month_day without zero padding, and errors and status lines go to separate files.
        /// When hata is true, ex must not be null, because its ToString() is what gets written and
        /// NormaLog is dropped.
        /// </summary>
        private static void Logyaz(String NormaLog, Boolean hata, Exception ex)
        {
            string exeYolu = System.Reflection.Assembly.GetExecutingAssembly().Location;
            FileInfo fi = new FileInfo(exeYolu);
            string klasor = fi.DirectoryName;
            String yazdosadiError = klasor + "\\Loglar\\Service_Log_Error_" + DateTime.Today.Year.ToString() + "_" + DateTime.Today.Month.ToString() + "_" + DateTime.Today.Day.ToString() + ".txt";
            String yazdosadiStatus = klasor + "\\Loglar\\Service_Log_Status_" + DateTime.Today.Year.ToString() + "_" + DateTime.Today.Month.ToString() + "_" + DateTime.Today.Day.ToString() + ".txt";
            if (hata)
            {
                txt_file.text_yaz(yazdosadiError, DateTime.Now.ToString() + " Hata Logu  ,  Hata Detayı :" + ex.ToString());
            }
            else
            {
                txt_file.text_yaz(yazdosadiStatus, DateTime.Now.ToString() + " Durum Logu  ,  Durum Detayı :" + NormaLog);
            }

        }

    }
}
