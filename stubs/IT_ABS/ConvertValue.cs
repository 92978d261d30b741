// Stand-in for the point-of-sale program's Draberix.Class.ConvertValue: conversions that read text in
// the pt-BR form ("123,45", ",05", "000123", "2026/12/13"). What does not convert gives 0 or
// default(DateTime).
using System;
using System.Globalization;

namespace Draberix.Class
{
    public static class ConvertValue
    {
        private static readonly CultureInfo ptBR = new CultureInfo("pt-BR");

        public static decimal ToDecimal(object valor)
        {
            decimal retorno;
            if (valor is string)
                return decimal.TryParse((string)valor, NumberStyles.Number, ptBR, out retorno) ? retorno : 0;
            try
            {
                return Convert.ToDecimal(valor, ptBR);
            }
            catch
            {
                return 0;
            }
        }

        public static int ToInt(object valor)
        {
            int retorno;
            if (valor is string)
                return int.TryParse((string)valor, NumberStyles.Integer, ptBR, out retorno) ? retorno : 0;
            try
            {
                return Convert.ToInt32(valor, ptBR);
            }
            catch
            {
                return 0;
            }
        }

        public static DateTime ToDateTime(object valor)
        {
            DateTime retorno;
            if (valor is DateTime)
                return (DateTime)valor;
            return DateTime.TryParse(Convert.ToString(valor, ptBR), ptBR, DateTimeStyles.None, out retorno) ? retorno : default(DateTime);
        }
    }
}
