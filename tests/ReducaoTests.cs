/*
 * Tests the X reading and the Z reduction with its Mapa Resumo. The Z test first closes any day
 * other tests left open and keeps the previous grand total and CRZ. It then runs one receipt with
 * known amounts and compares the returned map with figures traced from that sale.
 */
using System;
using System.Collections.Generic;
using IT_ABS;
using Xunit;

namespace IT_EPFBII.Tests
{
    public class ReducaoTests
    {
        [Fact]
        public void LeituraX_imprime_os_totais_do_dia()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            long marca = Ecf.Marca();

            Assert.True(ecf.DRABERIX_LeituraX(), Ecf.UltimoErro());
            Assert.Contains("LEITURA X\nVENDA BRUTA DIARIA: ", Ecf.Bobina(marca));
        }

        [Fact]
        public void ReducaoZ_e_MapaResumo_dao_os_numeros_do_dia_reduzido()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            ClsSerializar.MapaResumo mapa = new ClsSerializar.MapaResumo();
            // The result is not asserted: with no day open, the reduction fails, as the end of
            // this test shows.
            ecf.DRABERIX_ReducaoZ(DateTime.Now, ref mapa); // fecha o dia que outros testes deixaram aberto
            decimal gtAnterior = mapa.GTFinal;
            int crzAnterior = mapa.CRZ;
            int nrCupom = 0;

            // The first receipt of a new day opens the day. Assertion 513 shows that the COO just
            // before this receipt belongs to the opening X reading.
            Assert.True(ecf.DRABERIX_AbrirCupom(ref nrCupom), Ecf.UltimoErro()); // abre o dia
            Assert.True(ecf.DRABERIX_VenderItem("1", "ARROZ", "T1800", 1, "UN", 100m, 0), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("2", "FEIJAO", "F", 1, "UN", 50m, 0), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_VenderItem("3", "SAL", "I", 1, "UN", 20m, 0), Ecf.UltimoErro());
            // Item 0 cancels the last item sold, SAL at 20,00. That gives gross 100 + 50 + 20 =
            // 170, cancelled 20, discount 10 and net 140.
            Assert.True(ecf.DRABERIX_CancelarItem(0), Ecf.UltimoErro());
            // 150 is the subtotal left after the cancellation, and -10 is the discount.
            Assert.True(ecf.DRABERIX_TotalizarCupom(150m, -10m), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_PagandoCupom(140m, 1), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_FecharCupom(new List<string>()), Ecf.UltimoErro());

            long marca = Ecf.Marca();
            mapa = new ClsSerializar.MapaResumo();
            Assert.True(ecf.DRABERIX_ReducaoZ(DateTime.Now, ref mapa), Ecf.UltimoErro());
            Assert.Contains("REDUCAO Z\nCRZ: ", Ecf.Bobina(marca));

            Assert.Equal(DateTime.Today, mapa.DataMovimento);
            Assert.Equal(1, mapa.NumECF);
            Assert.Equal(crzAnterior + 1, mapa.CRZ);
            Assert.Equal(1, mapa.CRO);
            Assert.Equal(nrCupom - 1, mapa.COOInicial); // a leitura X de abertura do dia
            // The reduction takes the COO that follows the receipt.
            Assert.Equal(nrCupom + 1, mapa.COOFinal);
            // The grand total grows by the net 140, not by the gross 170.
            Assert.Equal(gtAnterior + 140m, mapa.GTFinal);
            Assert.Equal(170m, mapa.TotalBruto);
            Assert.Equal(20m, mapa.TotalCanc);
            Assert.Equal(10m, mapa.TotalDesc);
            Assert.Equal(140m, mapa.TotalLiq);
            Assert.Equal(18m, mapa.TA); // o imposto de 18,00 % sobre 100,00
            Assert.Equal(50m, mapa.F);
            Assert.Equal(0m, mapa.I);

            _RetornoStatus status = _RetornoStatus.sttMovimento;
            Assert.True(ecf.DRABERIX_LerStatus(_Status.RedZ, ref status));
            // Once the reduction is done, the day reports no movement.
            Assert.Equal(_RetornoStatus.sttSemMovimento, status);

            ClsSerializar.MapaResumo outro = new ClsSerializar.MapaResumo();
            // MapaResumo reads back the same figures as the reduction just taken.
            Assert.True(ecf.DRABERIX_MapaResumo(ref outro), Ecf.UltimoErro());
            Assert.Equal(mapa.COOFinal, outro.COOFinal);
            Assert.Equal(mapa.TotalLiq, outro.TotalLiq);

            // Sem dia aberto não há redução.
            Assert.False(ecf.DRABERIX_ReducaoZ(DateTime.Now, ref outro));
            Assert.Contains("Comando inválido com jornada fiscal fechada", Ecf.UltimoErro());
        }
    }
}
