/*
 * Tests the driver's non-fiscal documents: the card voucher tied to a closed receipt, the
 * management report, the contra vale, cash supply and withdrawal, authentication and cheque
 * printing. Each test opens the driver with Ecf.Abrir and records the current length of bobina.txt
 * as a mark. It then issues the commands and matches only the text printed after that mark, so
 * output left by other tests does not affect the match. When a command is expected to fail, the
 * test checks the last line of the error log.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace IT_EPFBII.Tests
{
    public class DocumentosTests
    {
        [Fact]
        public void EmitirDocVinculado_imprime_o_CCD_do_pagamento_com_cartao()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            // The sale is paid in full with payment form 4, which the voucher below prints as
            // "Cartao". The voucher needs that card payment on the receipt.
            int nrCupom = Ecf.Venda(ecf, 25m, 25m, 4);
            long marca = Ecf.Marca();

            // This uses the overload that takes an installment count. A count of 0 still prints
            // "PARCELAS: 1".
            Assert.True(ecf.DRABERIX_EmitirDocVinculado(new List<string> { "VISA CREDITO", "AUT 123456" }, nrCupom, 0), Ecf.UltimoErro());
            // The receipt number is zero-padded to six digits, so COO 42 prints as "000042".
            Assert.Contains("COMPROVANTE DE CREDITO OU DEBITO\nCOO DO CUPOM: " + nrCupom.ToString("000000")
                            + "\nCartao R$ 25,00 PARCELAS: 1\nVISA CREDITO\nAUT 123456\n", Ecf.Bobina(marca));
        }

        [Fact]
        public void EmitirDocVinculado_depois_de_cancelado_o_pagamento_com_cartao_falha()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            int nrCupom = Ecf.Venda(ecf, 25m, 25m, 4);
            // This cancels the last closed receipt and its card payment, so the voucher below
            // finds no payment to refer to.
            Assert.True(ecf.DRABERIX_FechamentoEspecial(), Ecf.UltimoErro());

            Assert.False(ecf.DRABERIX_EmitirDocVinculado(new List<string> { "VISA CREDITO" }, nrCupom));
            Assert.Contains("Meio de pagamento não encontrado", Ecf.UltimoErro());
        }

        [Fact]
        public void EmitirRelatGerencial_e_ContraVale_imprimem_o_relatorio()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            long marca = Ecf.Marca();

            // The empty middle line is not printed: the expected text has the two other lines next
            // to each other, under the header "RELATORIO GERENCIAL 01".
            Assert.True(ecf.DRABERIX_EmitirRelatGerencial(new List<string> { "FECHAMENTO DO CAIXA 1", "", "OPERADOR: ANA" }), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_ContraVale(12.5m), Ecf.UltimoErro());

            string bobina = Ecf.Bobina(marca);
            Assert.Contains("RELATORIO GERENCIAL 01\nFECHAMENTO DO CAIXA 1\nOPERADOR: ANA\n", bobina);
            // The title is padded to a 40-column line: 13 spaces, then "CONTRA VALE", then 16
            // spaces.
            Assert.Contains("             CONTRA VALE                \n", bobina);
            // This expectation is built with the current culture's decimal separator. The supply
            // and withdrawal expectations hardcode a comma.
            Assert.Contains("VALOR: R$ " + 12.5m.ToString("0.00") + "\n", bobina);
        }

        [Fact]
        public void Suprimento_e_Sangria_imprimem_o_valor()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            long marca = Ecf.Marca();

            Assert.True(ecf.DRABERIX_Suprimento(100m), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_Sangria(30.25m), Ecf.UltimoErro());

            string bobina = Ecf.Bobina(marca);
            Assert.Contains("SUPRIMENTO (FUNDO DE TROCO)\nVALOR R$ 100,00\n", bobina);
            Assert.Contains("SANGRIA\nVALOR R$ 30,25\n", bobina);
        }

        [Fact]
        public void AutenticarDocumento_e_ImpressaoDeCheque_imprimem_o_texto()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            long marca = Ecf.Marca();

            Assert.True(ecf.DRABERIX_AutenticarDocumento("RECEBIDO 13/12"), Ecf.UltimoErro());
            // The cheque value is passed as text and printed as given.
            Assert.True(ecf.DRABERIX_ImpressaoDeCheque("001", "150,75", "MERCADO BOM PRECO", "CAMPINAS", "REF. NF 123"), Ecf.UltimoErro());

            // The expected date is built from DateTime.Now in ddMMyyyy form, with no separators.
            Assert.Contains("AUTENTICACAO: RECEBIDO 13/12\n---------------- CHEQUE ----------------\nBANCO 001  R$ 150,75\n"
                            + "A MERCADO BOM PRECO\nCAMPINAS, " + DateTime.Now.ToString("ddMMyyyy") + "\nREF. NF 123\n", Ecf.Bobina(marca));
        }
    }
}
