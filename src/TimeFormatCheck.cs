/*
 * Validates a time typed as H:mm or HH:mm and, when it is valid, keeps the hour and minute for
 * later reading. check splits on the colon, checks part lengths, accepts only digits and colons,
 * then parses and range-checks 0–23 and 0–59. Every failure sets msg to the same format message
 * and returns false, while success leaves msg untouched. getHH and getMM return what the last
 * check parsed, so call check first.
 */
using System;

namespace SignalClockPh111
{
    class TimeFormatCheck
    {
        //プロパティ
        private int h;
        /// <summary>
        /// Both fields stay 0 until check parses a value; they are set before the range checks, so
        /// a rejected "25:00" still leaves h at 25.
        /// </summary>
        private int m;

        public TimeFormatCheck()
        {

        }

        //時間フォーマットチェック   return:true/false msg:エラー時のメッセージ
        public bool check(string value, ref string msg)
        {
            //:で分割
            string[] word = value.Split(':');

            //HHとmmに分割されているか？
            if (word.Length != 2)
            {
                // A value with no colon or more than one, such as "12" or "1:2:3", stops here.
                msg = "Time input format is different." + "\r\n" + " Format, HH:mm";
                return false;
            }

            //HH長チェック
            if (word[0].Length < 1 || word[0].Length > 2)
            {
                msg = "Time input format is different." + "\r\n" + " Format, HH:mm";
                return false;
            }

            //mm長チェック
            if (word[1].Length != 2)
            {
                msg = "Time input format is different." + "\r\n" + " Format, HH:mm";
                return false;
            }

            //数字チェック
            Boolean chkdChr = false;
            // Any character other than a digit or colon flags the whole input; e.g. "1a:30" passes
            // the length checks but fails here.
            for (int j = 0; j < value.Length; j++)
            {
                if (value.Substring(j, 1) == ":"){ }
                else if (value.Substring(j, 1) == "0"){ }
                else if (value.Substring(j, 1) == "1"){ }
                else if (value.Substring(j, 1) == "2"){ }
                else if (value.Substring(j, 1) == "3"){ }
                else if (value.Substring(j, 1) == "4"){ }
                else if (value.Substring(j, 1) == "5"){ }
                else if (value.Substring(j, 1) == "6"){ }
                else if (value.Substring(j, 1) == "7"){ }
                else if (value.Substring(j, 1) == "8"){ }
                else if (value.Substring(j, 1) == "9"){ }
                else
                {
                    chkdChr = true;
                }
            }
            if (chkdChr)
            {
                msg = "Time input format is different." + "\r\n" + " Format, HH:mm";
                return false;
            }

            //変換
            this.h = int.Parse(word[0]);
            this.m = int.Parse(word[1]);

            //時間チェック
            if (h < 0 || h > 23)
            {
                msg = "Time input format is different." + "\r\n" + " Format, HH:mm";
                return false;
            }

            if (m < 0 || m > 59)
            {
                msg = "Time input format is different." + "\r\n" + " Format, HH:mm";
                return false;
            }

            //return
            return true;
        }

        //時間取得
        public int getHH()
        {
            return h;
        }
        public int getMM()
        {
            return m;
        }

    }
}
