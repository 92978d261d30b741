// Stand-in for the point-of-sale program's IT_ABS enums that the driver's methods take and return.
namespace IT_ABS
{
    public enum _Status { Cupom, RedZ, Documento, Gaveta, Papel }

    public enum _TipoValor { ultimoCupom, SubTotal, TrocoCupom }

    public enum _RetornoStatus
    {
        sttCupomAberto, sttCupomFechado, sttMovimento, sttSemMovimento,
        sttGavetaOpened, sttGavetaClosed, sttCOMPapel, sttSEMPapel
    }
}
