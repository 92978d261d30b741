// Stand-in for the point-of-sale program's IT_ABS.Consumidor: the consumer of the current sale.
namespace IT_ABS
{
    public static class Consumidor
    {
        public static string Cpf_Cnpj = "";
        public static string Nome = "";
    }
}
