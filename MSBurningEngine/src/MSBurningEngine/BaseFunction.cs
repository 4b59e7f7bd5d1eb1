/*
 * Writes the burn engine's diagnostic lines to a shared log file, maps its numeric verification
 * error codes to messages, and logs elapsed times computed from performance-counter readings.
 * Every logging path ends in LogToFile, which reopens the file for each line.
 */
using System;
using System.Linq;
using System.IO;

namespace MSBurningEngine
{
    class BaseFunction
    {
        static public void StartLog(string LogString, bool bLogTime)
        {
            // When bLogTime is true the timestamp goes out as its own line before the message, so
            // one call yields two log lines.
            if (bLogTime == true)
            {
                DateTime dt = System.DateTime.Now;
                String szLogTime = dt.ToString() + " " + dt.Millisecond.ToString()
                    + " nSec " + dt.Ticks + " Ticks ";
                LogToFile(szLogTime);
            }
            LogToFile(LogString);
        }

        static private void LogToFile(string szLog)
        {
            string szLogPath;
            // The Public variable is preferred; only when it is unset does the path fall back
            // under ALLUSERSPROFILE, with identical handling in both branches.
            if (null == Environment.GetEnvironmentVariable("Public"))
            {
                szLogPath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\OEM\Recovery Management\BurnEngine.log";
                // CreateDirectory is harmless if the folder exists; a missing file is created with
                // this line, otherwise the line is appended.
                if (!File.Exists(szLogPath))
                {
                    Directory.CreateDirectory(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\OEM\Recovery Management");
                    string createText = szLog + Environment.NewLine;
                    File.WriteAllText(szLogPath, createText);
                }
                else
                {
                    string appendText = szLog + Environment.NewLine;
                    File.AppendAllText(szLogPath, appendText);
                }
            }
            else
            {
                szLogPath = Environment.GetEnvironmentVariable("Public") + @"\OEM\Recovery Management\BurnEngine.log";
                if (!File.Exists(szLogPath))
                {
                    Directory.CreateDirectory(Environment.GetEnvironmentVariable("Public") + @"\OEM\Recovery Management");
                    string createText = szLog + Environment.NewLine;
                    File.WriteAllText(szLogPath, createText);
                }
                else
                {
                    string appendText = szLog + Environment.NewLine;
                    File.AppendAllText(szLogPath, appendText);
                }
            }
        }

        /// <summary>
        /// Only the seven listed codes have messages; any other value, including zero, returns
        /// "Unknown error".
        /// </summary>
        static public string GetErrorMsgFromErrorCode(int nErrorCode)
        {
            string szResult;
            switch (nErrorCode)
            {
                case 0x9101:
                    szResult = "Burning file is empty. No burning file to be verified.";
                    break;
                case 0x9102:
                    szResult = "ODD driver letter is empty. Find ODD driver letter unsuccessful.";
                    break;
                case 0x9103:
                    szResult = "Invalid path. Path is empty.";
                    break;
                case 0x9104:
                    szResult = "Invalid directory. Directory does not exist.";
                    break;
                case 0x9105:
                    szResult = "File does not exist in ODD disc.";
                    break;
                case 0x9106:
                    szResult = "File stream handle is null. Read file stream unsuccessful.";
                    break;
                case 0x9201:
                    szResult = "file in HDD is different from file in ODD.";
                    break;
                default:
                    szResult = "Unknown error";
                    break;
            }
            return szResult;
        }

        /// <summary>
        /// StartCounter and EndCounter must be raw readings on the scale of the frequency
        /// BurnImport reports; the duration text is appended directly to LogString, so the label
        /// needs its own trailing separator.
        /// </summary>
        static public void MyPerformanceLog(long StartCounter, long EndCounter, string LogString)
        {
            long Frequency = 0;
            Double dTime = 0;

            BurnImport.QueryPerformanceFrequency(ref Frequency);

            // Example: readings 5,000,000 and 30,000,000 with a frequency of 10,000,000 give 2.5
            // seconds; a zero frequency yields Infinity or NaN rather than an exception.
            dTime = (EndCounter - StartCounter) * 1.0 / Frequency;
            LogString = LogString + "Time duration = " + dTime.ToString() + " seconds.";
            LogToFile(LogString);
        }

    }
}
