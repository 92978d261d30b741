// Stand-in for the point-of-sale program's IT_ABS.DLL_IMP: the base class of every ECF driver that
// the host loads. It holds only the members that IT_EPFBII overrides or calls.
using System;
using System.Collections.Generic;

namespace IT_ABS
{
    public abstract class DLL_IMP
    {
        // Velocidade da porta serial configurada no host (0 = não configurada).
        public int BaudRate;

        // Texto de informações suplementares do rodapé, definido pelo host.
        public string InfoSup = "";

        public virtual string DRABERIX_getInfoSup()
        {
            if (string.IsNullOrEmpty(InfoSup))
                return "";
            return InfoSup.TrimEnd('\n') + "\n";
        }

        public abstract bool DRABERIX_AbrirPorta(string porta);
        public abstract bool DRABERIX_FecharPorta(string porta);
        public abstract bool DRABERIX_LerStatus(_Status Status, ref _RetornoStatus RetornoStatus);
        public abstract bool DRABERIX_LerValor(_TipoValor TipoValor, ref decimal Valor);
        public abstract bool DRABERIX_AbrirGaveta();
        public abstract bool DRABERIX_VerificaPapel(ref _RetornoStatus statusPapel);
        public abstract bool DRABERIX_IdentificaConsumidor(string CNPJ_CPF, string RazaoSocial);
        public abstract bool DRABERIX_IdentificaConsumidor(string CNPJ_CPF, string RazaoSocial, string Endereco);
        public abstract bool DRABERIX_AbrirCupom(ref int NrCupom);
        public abstract bool DRABERIX_VenderItem(string Codigo, string Descricao, string Aliquota, decimal Qtde, string Unidade, decimal VlrUntario, decimal VlrDesconto);
        public abstract bool DRABERIX_CancelarItem(int NrItem);
        public abstract bool DRABERIX_FechamentoEspecial();
        public abstract bool DRABERIX_TotalizarCupom(decimal VlrCompra, decimal VlrAdicional);
        public abstract bool DRABERIX_PagandoCupom(decimal VlrPago, int FormaPGTO);
        public abstract bool DRABERIX_FecharCupom(List<string> MensagemPromocional);
        public abstract bool DRABERIX_CancelarCupom();
        public abstract bool DRABERIX_EmitirDocVinculado(List<string> Linhas, int NrCupom);
        public abstract bool DRABERIX_EmitirDocVinculado(List<string> Linhas, int NrCupom, int NrParcelas);
        public abstract bool DRABERIX_MapaResumo(ref ClsSerializar.MapaResumo MP);
        public abstract bool DRABERIX_EmitirRelatGerencial(List<string> Linhas);
        public abstract bool DRABERIX_Suprimento(decimal Valor);
        public abstract bool DRABERIX_Sangria(decimal Valor);
        public abstract bool DRABERIX_LeituraX();
        public abstract bool DRABERIX_ContraVale(decimal Valor);
        public abstract bool DRABERIX_Nfp(DateTime DtMovto);
        public abstract bool DRABERIX_ReducaoZ(DateTime DataHora, ref ClsSerializar.MapaResumo MP);
        public abstract bool DRABERIX_AutenticarDocumento(string TextoAutenticacao);
        public abstract bool DRABERIX_ImpressaoDeCheque(string NumeroBanco, string Valor, string Favorecido, string Cidade, string Mensagem);
        public abstract List<string> DRABERIX_GetTotalizadoresNaoFiscais();
        public abstract bool DRABERIX_EmitirRecebimentoNaoFiscal(string indiceTotalizador, decimal valorRecebimento, string formaPagto);
        public abstract bool DRABERIX_EmitirRecebimentoNaoFiscal(string indiceTotalizador, decimal valorRecebimento, int idFormaPagamento);
    }
}
