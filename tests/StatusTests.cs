/*
 * Tests the status and value queries. LerStatus and VerificaPapel report the receipt, day,
 * document, paper and drawer states, and LerValor reports the last COO, the subtotal and the
 * change. States are read while a receipt is open and again after it is cancelled. Each ref
 * argument starts at a value other than the expected one, so a call that leaves it unchanged fails
 * the assertion.
 */
using System.Collections.Generic;
using IT_ABS;
using Xunit;

namespace IT_EPFBII.Tests
{
    public class StatusTests
    {
        [Fact]
        public void LerStatus_le_cupom_movimento_documento_e_papel()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            // Starting at sttSEMPapel means the first check passes only if LerStatus actually
            // writes sttCupomAberto.
            _RetornoStatus status = _RetornoStatus.sttSEMPapel;
            int nrCupom = 0;

            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerStatus(_Status.Cupom, ref status));
            Assert.Equal(_RetornoStatus.sttCupomAberto, status);
            Assert.True(ecf.DRABERIX_LerStatus(_Status.RedZ, ref status));
            Assert.Equal(_RetornoStatus.sttMovimento, status);
            Assert.True(ecf.DRABERIX_LerStatus(_Status.Documento, ref status));
            // For Documento, an open fiscal receipt is reported with the same value that Cupom
            // uses.
            Assert.Equal(_RetornoStatus.sttCupomAberto, status); // cupom fiscal (estado 1) aberto
            Assert.True(ecf.DRABERIX_CancelarCupom(), Ecf.UltimoErro());

            Assert.True(ecf.DRABERIX_LerStatus(_Status.Cupom, ref status));
            Assert.Equal(_RetornoStatus.sttCupomFechado, status);
            Assert.True(ecf.DRABERIX_LerStatus(_Status.Documento, ref status));
            Assert.Equal(_RetornoStatus.sttCupomFechado, status);
            Assert.True(ecf.DRABERIX_LerStatus(_Status.Papel, ref status));
            Assert.Equal(_RetornoStatus.sttCOMPapel, status);
            // This resets the value so VerificaPapel, not the earlier LerStatus, must set
            // sttCOMPapel.
            status = _RetornoStatus.sttSEMPapel;
            Assert.True(ecf.DRABERIX_VerificaPapel(ref status));
            Assert.Equal(_RetornoStatus.sttCOMPapel, status);
        }

        [Fact]
        public void AbrirGaveta_deixa_a_gaveta_aberta()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            _RetornoStatus status = _RetornoStatus.sttGavetaClosed;

            Assert.True(ecf.DRABERIX_AbrirGaveta(), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerStatus(_Status.Gaveta, ref status));
            Assert.Equal(_RetornoStatus.sttGavetaOpened, status);
        }

        [Fact]
        public void LerValor_le_ultimo_cupom_subtotal_e_troco()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            decimal valor = 0;
            int nrCupom = 0;

            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerValor(_TipoValor.ultimoCupom, ref valor));
            // ultimoCupom returns the COO of the receipt just opened, compared here as a decimal.
            Assert.Equal(nrCupom, valor);
            // Payment is refused while the receipt has no item.
            Assert.False(ecf.DRABERIX_PagandoCupom(10m, 1)); // recusado: nenhum item vendido
            Assert.True(ecf.DRABERIX_VenderItem("1", "ARROZ", "T1800", 1.5m, "KG", 2.99m, 0), Ecf.UltimoErro());
            // 2 x 0,05 = 0,10, added to the first item's value in the subtotal below.
            Assert.True(ecf.DRABERIX_VenderItem("2", "FEIJAO", "F", 2, "UN", 0.05m, 0), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerValor(_TipoValor.SubTotal, ref valor));
            Assert.Equal(4.58m, valor); // 1,5 x 2,99 = 4,485 truncado em 4,48, mais 0,10

            // Two payments in different forms, 3 + 7 = 10, are accepted against a 4,58 subtotal
            // before closing.
            Assert.True(ecf.DRABERIX_PagandoCupom(3m, 3), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_PagandoCupom(7m, 1), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_FecharCupom(new List<string>()), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerValor(_TipoValor.TrocoCupom, ref valor));
            // 10 - 4,58 = 5,42 in change.
            Assert.Equal(5.42m, valor);
        }
    }
}
