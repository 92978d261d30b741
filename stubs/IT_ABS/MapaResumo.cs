// Stand-in for the point-of-sale program's ClsSerializar.MapaResumo: the day's summary (Mapa Resumo)
// that the host keeps after a Z reduction. It stores the values that the driver hands it.
using System;

namespace ClsSerializar
{
    public class MapaResumo
    {
        public DateTime DataMovimento;
        public int NumECF, CRZ, CRO, COOInicial, COOFinal, COOCanc;
        public decimal GTInicial, GTFinal, TotalBruto, TotalCanc, TotalDesc, TotalLiq;
        public decimal I, N, F, TA, TB, TC, TD, TE, TF, TG, TH, TI, TJ, TK, TL, TM, TN, TO, TP;
        // Números da LMFC e da LMFS, e os demais valores reservados.
        public int NrLMFC, NrLMFS, Reservado1, Reservado2, Reservado3;

        public bool PreencheMapaResumo(DateTime DataMovimento, int NumECF, int CRZ, int CRO, int COOInicial, int COOFinal, int COOCanc,
                                       decimal GTInicial, decimal GTFinal, decimal TotalBruto, decimal TotalCanc, decimal TotalDesc, decimal TotalLiq,
                                       decimal I, decimal N, decimal F, decimal TA, decimal TB, decimal TC, decimal TD, decimal TE, decimal TF,
                                       decimal TG, decimal TH, decimal TI, decimal TJ, decimal TK, decimal TL, decimal TM, decimal TN, decimal TO, decimal TP,
                                       int NrLMFC, int NrLMFS, int Reservado1, int Reservado2, int Reservado3)
        {
            this.DataMovimento = DataMovimento;
            this.NumECF = NumECF;
            this.CRZ = CRZ;
            this.CRO = CRO;
            this.COOInicial = COOInicial;
            this.COOFinal = COOFinal;
            this.COOCanc = COOCanc;
            this.GTInicial = GTInicial;
            this.GTFinal = GTFinal;
            this.TotalBruto = TotalBruto;
            this.TotalCanc = TotalCanc;
            this.TotalDesc = TotalDesc;
            this.TotalLiq = TotalLiq;
            this.I = I;
            this.N = N;
            this.F = F;
            this.TA = TA;
            this.TB = TB;
            this.TC = TC;
            this.TD = TD;
            this.TE = TE;
            this.TF = TF;
            this.TG = TG;
            this.TH = TH;
            this.TI = TI;
            this.TJ = TJ;
            this.TK = TK;
            this.TL = TL;
            this.TM = TM;
            this.TN = TN;
            this.TO = TO;
            this.TP = TP;
            this.NrLMFC = NrLMFC;
            this.NrLMFS = NrLMFS;
            this.Reservado1 = Reservado1;
            this.Reservado2 = Reservado2;
            this.Reservado3 = Reservado3;
            return true;
        }
    }
}
