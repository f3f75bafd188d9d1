/*
 * Reads and writes key values in a Windows INI file through the kernel32 private-profile
 * functions. Both methods act on the file named by path, which starts as test.ini in the current
 * directory.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Kutuphanem
{
    public class IniFile
    {
        public string path = System.Environment.CurrentDirectory + "\\test.ini";

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        public string IniReadValue(string Section, string Key)
        {
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            // Values longer than 254 characters come back cut short, because the buffer holds 255
            // characters including the terminator.
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, path);
            return temp.ToString();
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);
        }
    }
}
