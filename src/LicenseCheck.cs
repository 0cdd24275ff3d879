/*
 * Decides whether the app is fully licensed, in its trial, or past a trial of trialTime hours. The
 * trial clock starts at the first call to chk or nokori made while no start time is saved. That
 * moment is stored in isolated storage under "vstartDatetime" and read back on every later call,
 * so the window survives restarts. chk reports "ok", "trial" or "fin", and nokori gives the time
 * left.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Phone.Marketplace;
using System.IO.IsolatedStorage;

namespace SignalClockPh111
{
    public class LicenseCheck
    {
        //プロパティ
        private DateTime vstartDatetime;
        private IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;

        LicenseInformation licenseInfo = new LicenseInformation();
        /// <summary>
        /// Trial length in hours; chk and nokori both add it to the saved start time.
        /// </summary>
        private int trialTime = 3;


        //チェック     ok/trial/fin
        public string chk()
        {
            //変数
            string res = "ok";

            //ライセンスチェック
            if (!licenseInfo.IsTrial())
            {
                res = "ok";
            }
            else {
                //開始日時の取得
                if (!userSettings.Contains("vstartDatetime"))
                {
                    vstartDatetime = System.DateTime.Now;
                    userSettings.Add("vstartDatetime", vstartDatetime);
                    userSettings.Save();
                }
                try
                {
                    vstartDatetime = (DateTime)userSettings["vstartDatetime"];
                }
                catch (KeyNotFoundException ke)
                {
                    vstartDatetime = System.DateTime.Now;
                }

                //経過時間のチェック
                if (vstartDatetime.AddHours(trialTime) <= System.DateTime.Now)
                {
                    res = "fin";

                }
                else {
                    res = "trial";
                }
            }

            return res;

        }

        //時間計算
        public TimeSpan nokori()
        {
            //開始日時の取得
            if (!userSettings.Contains("vstartDatetime"))
            {
                vstartDatetime = System.DateTime.Now;
                userSettings.Add("vstartDatetime", vstartDatetime);
                userSettings.Save();
            }
            try
            {
                vstartDatetime = (DateTime)userSettings["vstartDatetime"];
            }
            catch (KeyNotFoundException ke)
            {
                vstartDatetime = System.DateTime.Now;
            }

            // The span turns negative once the trial is over; e.g. started at 10:00, now 11:20,
            // gives 1 h 40 min.
            return vstartDatetime.AddHours(trialTime) - System.DateTime.Now;
        }

     }
}
