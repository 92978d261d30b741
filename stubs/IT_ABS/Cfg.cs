// Stand-in for the point-of-sale program's IT_ABS.Cfg: the host's settings that the driver reads.
namespace IT_ABS
{
    public static class Cfg
    {
        // Casas decimais da quantidade e do valor unitário enviados ao ECF.
        public static int NrCasasQtde = 3;
        public static int NrCasasVlrUnit = 2;
    }
}
