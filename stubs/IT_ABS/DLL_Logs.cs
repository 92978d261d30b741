// Stand-in for the point-of-sale program's IT_ABS.DLL_Logs: the error log, kept in LogErros.txt in
// the current directory, one line an error.
using System;
using System.IO;

namespace IT_ABS
{
    public static class DLL_Logs
    {
        public const string Arquivo = "LogErros.txt";

        public static void AddErro(string MSGErro)
        {
            string linha = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + (MSGErro ?? "").Replace("\r", "").Replace("\n", " ");
            File.AppendAllText(Path.Combine(Directory.GetCurrentDirectory(), Arquivo), linha + Environment.NewLine);
        }
    }
}
