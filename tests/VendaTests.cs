/*
 * Tests a full sale and its failure paths: consumer identification, items, item cancellation,
 * subtotal discount, payment and footer text. It also covers cancelling the open receipt and the
 * last closed one, and the errors logged when a command is rejected. The tests match text printed
 * after a mark in bobina.txt and the last line of the error log.
 */
using System.Collections.Generic;
using IT_ABS;
using Xunit;

namespace IT_EPFBII.Tests
{
    public class VendaTests
    {
        [Fact]
        public void Venda_com_consumidor_itens_cancelamento_desconto_pagamento_e_rodape()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            long marca = Ecf.Marca();
            int nrCupom = 0;
            decimal valor = 0;
            // The footer text set here is expected after the change line and before the
            // promotional message.
            ecf.InfoSup = "Lei 12.741: tributos R$ 1,80";

            // The consumer is identified before the receipt is opened. The expected header prints
            // the document and name right after "CUPOM FISCAL".
            Assert.True(ecf.DRABERIX_IdentificaConsumidor("12345678909", "JOSE DA SILVA"));
            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("789001", "ARROZ 5KG", "T1800", 2, "UN", 10.50m, 0), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("789002", "FEIJAO 1KG", "I", 1, "UN", 7m, 0), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("789003", "CAFE 500G", "F", 1, "UN", 15m, 0), Ecf.UltimoErro());
            // Item 0 cancels the last item sold (003, CAFE, 15,00), and 2 cancels item 002,
            // FEIJAO, 7,00. Each prints its own "CANCELAMENTO ITEM" line.
            Assert.True(ecf.DRABERIX_CancelarItem(0), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_CancelarItem(2), Ecf.UltimoErro());
            // After the cancellations, 2 x 10,50 = 21,00 remains. A -1,00 discount gives "TOTAL R$
            // 20,00".
            Assert.True(ecf.DRABERIX_TotalizarCupom(21m, -1m), Ecf.UltimoErro());
            // Form 1 prints as "Dinheiro". Paying 50,00 on 20,00 gives 30,00 in change.
            Assert.True(ecf.DRABERIX_PagandoCupom(50m, 1), Ecf.UltimoErro());
            // The empty middle line is not printed: the expected footer shows "VOLTE SEMPRE" and
            // "OBRIGADO" on adjacent lines.
            Assert.True(ecf.DRABERIX_FecharCupom(new List<string> { "VOLTE SEMPRE", "", "OBRIGADO" }), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerValor(_TipoValor.TrocoCupom, ref valor));

            string bobina = Ecf.Bobina(marca);
            Assert.Contains("COO:" + nrCupom.ToString("000000") + "\nCUPOM FISCAL\nCPF/CNPJ consumidor: 12345678909\nNome: JOSE DA SILVA", bobina);
            // Quantity prints with three decimals and prices with two, for example "1,000 UN x
            // 15,00".
            Assert.Contains("003 789003 CAFE 500G 1,000 UN x 15,00 F 15,00\nCANCELAMENTO ITEM 003 -15,00\nCANCELAMENTO ITEM 002 -7,00", bobina);
            Assert.Contains("DESCONTO SUBTOTAL -1,00\nTOTAL R$ 20,00\nDinheiro 50,00\nTROCO R$ 30,00\n"
                            + "Lei 12.741: tributos R$ 1,80\nVOLTE SEMPRE\nOBRIGADO\n", bobina);
            Assert.Equal(30m, valor);
            // After the sale, the host's consumer fields are expected to be cleared, so the next
            // receipt starts unidentified.
            Assert.Equal("", Consumidor.Cpf_Cnpj);
            Assert.Equal("", Consumidor.Nome);
        }

        [Fact]
        public void CancelarCupom_cancela_o_aberto_e_FechamentoEspecial_o_ultimo_fechado()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            long marca = Ecf.Marca();
            int nrCupom = 0;
            _RetornoStatus status = _RetornoStatus.sttCupomAberto;

            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("1", "ITEM", "T1800", 1, "UN", 3m, 0), Ecf.UltimoErro());
            // Cancelling the open receipt prints the value of the items sold so far, here 3,00.
            Assert.True(ecf.DRABERIX_CancelarCupom(), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LerStatus(_Status.Cupom, ref status));
            Assert.Equal(_RetornoStatus.sttCupomFechado, status);
            Assert.Contains("CUPOM CANCELADO\nVALOR CANCELADO R$ 3,00", Ecf.Bobina(marca));

            nrCupom = Ecf.Venda(ecf, 4m, 4m, 1);
            marca = Ecf.Marca();
            // FechamentoEspecial cancels the last closed receipt and prints its six-digit COO and
            // the 4,00 value.
            Assert.True(ecf.DRABERIX_FechamentoEspecial(), Ecf.UltimoErro());
            Assert.Contains("CUPOM FISCAL CANCELADO\nCOO DO CUPOM: " + nrCupom.ToString("000000") + "\nVALOR CANCELADO R$ 4,00", Ecf.Bobina(marca));

            // Não há mais cupom a cancelar.
            Assert.False(ecf.DRABERIX_CancelarCupom());
            // After the cancellation, the log reports that no last receipt is found.
            Assert.Contains("Último Cupom Fiscal não encontrado", Ecf.UltimoErro());
        }

        [Fact]
        public void Erros_de_estado_e_cupom_nao_pago_sao_registrados_pelo_codigo_do_ECF()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            int nrCupom = 0;

            // Selling with no receipt open is rejected as invalid for the current state.
            Assert.False(ecf.DRABERIX_VenderItem("1", "ITEM", "T1800", 1, "UN", 3m, 0));
            Assert.Contains("Comando inválido para o estado atual", Ecf.UltimoErro());

            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), Ecf.UltimoErro());
            // "X" is not an accepted tax rate code, so the item is refused and the receipt stays
            // open.
            Assert.False(ecf.DRABERIX_VenderItem("1", "ITEM", "X", 1, "UN", 3m, 0));
            Assert.Contains("Alíquota inválida", Ecf.UltimoErro());
            // Only one item exists at this point, so item 5 is rejected.
            Assert.False(ecf.DRABERIX_CancelarItem(5));
            Assert.Contains("Número de item em Cupom Fiscal inválido", Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("1", "ITEM", "T1800", 1, "UN", 3m, 0), Ecf.UltimoErro());
            // The payment of 2,00 is accepted even though it covers only part of the 3,00 item.
            Assert.True(ecf.DRABERIX_PagandoCupom(2m, 1), Ecf.UltimoErro());
            // Closing is refused while 1,00 is still unpaid.
            Assert.False(ecf.DRABERIX_FecharCupom(new List<string>()));
            Assert.Contains("Registro de pagamento incompleto", Ecf.UltimoErro());

            // O cupom segue aberto e fecha quando o resto é pago.
            Assert.True(ecf.DRABERIX_PagandoCupom(1m, 2), Ecf.UltimoErro());
            // With 2 + 1 = 3 paid, in forms 1 and 2, the same receipt now closes.
            Assert.True(ecf.DRABERIX_FecharCupom(new List<string>()), Ecf.UltimoErro());
        }
    }
}
