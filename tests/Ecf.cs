using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IT_ABS;
using Xunit;

namespace IT_EPFBII.Tests
{
    // Ajudas dos testes: o driver como o host o usa, com a porta aberta e nenhum cupom aberto, a bobina
    // (bobina.txt) e o log de erros, ambos na pasta atual, a dos binários dos testes.
    internal static class Ecf
    {
        public static IT_EPFBII Abrir()
        {
            IT_EPFBII ecf = new IT_EPFBII();
            Assert.True(ecf.DRABERIX_AbrirPorta("COM1"), UltimoErro());
            _RetornoStatus status = _RetornoStatus.sttCupomFechado;
            ecf.DRABERIX_LerStatus(_Status.Cupom, ref status);
            if (status == _RetornoStatus.sttCupomAberto)
                ecf.DRABERIX_CancelarCupom();
            return ecf;
        }

        // Uma venda de um item, paga e fechada; devolve o número do cupom.
        public static int Venda(IT_EPFBII ecf, decimal preco, decimal pago, int formaPgto)
        {
            int nrCupom = 0;
            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("1", "ITEM", "T1800", 1, "UN", preco, 0), UltimoErro());
            Assert.True(ecf.DRABERIX_PagandoCupom(pago, formaPgto), UltimoErro());
            Assert.True(ecf.DRABERIX_FecharCupom(new List<string>()), UltimoErro());
            return nrCupom;
        }

        public static long Marca()
        {
            return File.Exists("bobina.txt") ? new FileInfo("bobina.txt").Length : 0;
        }

        // O que foi impresso desde a marca.
        public static string Bobina(long marca)
        {
            byte[] bytes = File.ReadAllBytes("bobina.txt");
            return Encoding.UTF8.GetString(bytes, (int)marca, bytes.Length - (int)marca);
        }

        public static string UltimoErro()
        {
            return File.Exists(DLL_Logs.Arquivo) ? File.ReadAllLines(DLL_Logs.Arquivo).LastOrDefault() ?? "" : "";
        }
    }
}
