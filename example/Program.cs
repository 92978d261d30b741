// Exemplo: faz o papel do programa de frente de caixa (o host) que carrega o driver IT_EPFBII.
// Vende os itens dados na linha de comando (CODIGO DESCRICAO ALIQUOTA QTDE UNIDADE PRECO, seis por item),
// depois tira a leitura X e a redução Z e mostra o Mapa Resumo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draberix.Class;
using IT_ABS;

namespace Exemplo
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0 || args.Length % 6 != 0)
            {
                Console.WriteLine("Uso: mono Exemplo.exe CODIGO DESCRICAO ALIQUOTA QTDE UNIDADE PRECO [CODIGO ...]");
                return 2;
            }

            DLL_IMP ecf = new IT_EPFBII.IT_EPFBII();
            int nrCupom = 0;
            decimal subTotal = 0;
            decimal troco = 0;

            Passo("AbrirPorta", ecf.DRABERIX_AbrirPorta("COM1"));
            Passo("IdentificaConsumidor", ecf.DRABERIX_IdentificaConsumidor("12345678909", "CONSUMIDOR EXEMPLO"));
            Passo("AbrirCupom", ecf.DRABERIX_AbrirCupom(ref nrCupom));
            for (int i = 0; i < args.Length; i += 6)
            {
                Passo("VenderItem " + args[i], ecf.DRABERIX_VenderItem(args[i], args[i + 1], args[i + 2], ConvertValue.ToDecimal(args[i + 3]),
                                                                        args[i + 4], ConvertValue.ToDecimal(args[i + 5]), 0));
            }
            Passo("LerValor SubTotal", ecf.DRABERIX_LerValor(_TipoValor.SubTotal, ref subTotal));

            // 5 % de desconto, pago em dinheiro com a próxima dezena.
            decimal desconto = Math.Round(subTotal * 0.05m, 2);
            decimal pago = Math.Ceiling((subTotal - desconto) / 10) * 10;
            Passo("TotalizarCupom", ecf.DRABERIX_TotalizarCupom(subTotal, -desconto));
            Passo("PagandoCupom", ecf.DRABERIX_PagandoCupom(pago, 1));
            Passo("FecharCupom", ecf.DRABERIX_FecharCupom(new List<string> { "OBRIGADO, VOLTE SEMPRE!" }));
            Passo("LerValor TrocoCupom", ecf.DRABERIX_LerValor(_TipoValor.TrocoCupom, ref troco));
            Console.WriteLine("Cupom {0}: subtotal {1:N2}, desconto {2:N2}, pago {3:N2}, troco {4:N2}", nrCupom, subTotal, desconto, pago, troco);

            Passo("LeituraX", ecf.DRABERIX_LeituraX());
            ClsSerializar.MapaResumo mapa = new ClsSerializar.MapaResumo();
            Passo("ReducaoZ", ecf.DRABERIX_ReducaoZ(DateTime.Now, ref mapa));
            Console.WriteLine("Redução Z {0} do dia {1:dd/MM/yyyy}: COO {2} a {3}, GT {4:N2}", mapa.CRZ, mapa.DataMovimento, mapa.COOInicial, mapa.COOFinal, mapa.GTFinal);
            Console.WriteLine("Venda bruta {0:N2}, cancelamentos {1:N2}, descontos {2:N2}, venda líquida {3:N2}", mapa.TotalBruto, mapa.TotalCanc, mapa.TotalDesc, mapa.TotalLiq);
            Console.WriteLine("Imposto TA {0:N2}, F {1:N2}, I {2:N2}, N {3:N2}", mapa.TA, mapa.F, mapa.I, mapa.N);
            Passo("FecharPorta", ecf.DRABERIX_FecharPorta("COM1"));
            return 0;
        }

        // Um passo que falha mostra a última linha do log de erros do driver e encerra.
        private static void Passo(string nome, bool ok)
        {
            if (ok)
                return;
            string erro = File.Exists(DLL_Logs.Arquivo) ? File.ReadAllLines(DLL_Logs.Arquivo).LastOrDefault() : "";
            Console.WriteLine(nome + " falhou: " + erro);
            Environment.Exit(1);
        }
    }
}
