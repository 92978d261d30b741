/*
 * Drives a fiscal printer through the InterfaceEpson library to carry out the DLL_IMP operations:
 * opening the port, the receipt cycle, non-fiscal slips and reports, cash movements, X and Z
 * readings, and status and value reads. Nearly every printer call is wrapped in ReturnEpson, which
 * checks the return code and, on failure, reads the printer state and logs a Portuguese message.
 * Printer replies come back in fixed-width text buffers that are sliced by offset. Status words
 * are read as hexadecimal text, and amounts as digit strings with implied decimals. The
 * ultimoCupom field carries receipt data from AbrirCupom through PagandoCupom to LerValor and
 * EmitirDocVinculado. Consumidor is filled by IdentificaConsumidor, read by AbrirCupom and cleared
 * by FecharCupom.
 */
using System;
using System.IO;
using System.Collections.Generic;
using IT_ABS;
using Draberix.Class;
using ClsSerializar;

namespace IT_EPFBII
{
    /// <summary>
    /// Implements the DLL_IMP driver for this printer. Each public override builds fixed-width text
    /// arguments, calls one or more InterfaceEpson functions through ReturnEpson, and returns false
    /// from its catch block after logging its own name.
    /// </summary>
    public class IT_EPFBII : DLL_IMP
    {

        public IT_EPFBII()
        {
        }

        #region Enum

        /// <summary>
        /// Each value times 6 is the offset of that counter's 6-character field in the counters
        /// buffer read by getContador. For example, CRZ = 1 sits at offset 6 and CLX = 13 at offset
        /// 78.
        /// </summary>
        private enum enmContador
        {
            COO = 0,
            CRZ = 1,
            CRO = 2,
            GNF = 3,
            CDC = 4,
            NFC = 5,
            GRG = 6,
            CCF = 7,
            CFC = 8,
            CFD = 9,
            DFI = 10,
            NCN = 11,
            UCF = 12,
            CLX = 13
        }

        /// <summary>
        /// getAliquota matches these names as text against the labels in the last-Z-reduction
        /// buffer, so I, N and F must keep those exact names. TA to TP are also numbered 1 to 16 by
        /// getNumeroAliquota, in the order declared here.
        /// </summary>
        private enum enmAliquota
        {
            I = 0,
            N = 1,
            F = 2,
            TA = 3,
            TB = 4,
            TC = 5,
            TD = 6,
            TE = 7,
            TF = 8,
            TG = 9,
            TH = 10,
            TI = 11,
            TJ = 12,
            TK = 13,
            TL = 14,
            TM = 15,
            TN = 16,
            TO = 17,
            TP = 18
        }
        #endregion

        #region Variaveis Privadas
        /// <summary>
        /// Holds the figures of the last Z reduction that preencheMapa reads from the printer;
        /// DRABERIX_MapaResumo then passes them field by field to ClsSerializar.MapaResumo. COOCanc
        /// and GTInicial are not assigned by preencheMapa, so they keep the zero of a new struct.
        /// </summary>
        private struct MapaResumo
        {
            public DateTime DataMovimento;
            public int NumECF;
            public int COOInicial;
            public int COOFinal;
            public int COOCanc;
            public int CRO;
            public int CRZ;
            public decimal GTInicial;
            public decimal GTFinal;
            public decimal TotalBruto;
            public decimal TotalCanc;
            public decimal TotalDesc;
            /// <summary>
            /// Derived rather than read: preencheMapa sets it to TotalBruto minus TotalDesc minus
            /// TotalCanc.
            /// </summary>
            public decimal TotalLiq;
            public decimal I;
            public decimal N;
            public decimal F;
            public decimal TA;
            public decimal TB;
            public decimal TC;
            public decimal TD;
            public decimal TE;
            public decimal TF;
            public decimal TG;
            public decimal TH;
            public decimal TI;
            public decimal TJ;
            public decimal TK;
            public decimal TL;
            public decimal TM;
            public decimal TN;
            public decimal TO;
            public decimal TP;
        }

        /// <summary>
        /// Per-receipt state shared between the receipt methods. AbrirCupom stores the number and
        /// zeroes the totals. PagandoCupom fills the total, the paid sum and the last payment's
        /// text. LerValor and EmitirDocVinculado read these values back.
        /// </summary>
        private struct UltimoCupom
        {
            /// <summary>
            /// A zero here makes DRABERIX_LerValor fall back to reading the UCF counter from the
            /// printer.
            /// </summary>
            public int NrCupom;
            public decimal TotalCupom;
            /// <summary>
            /// Running sum of the payments the printer accepted on the current receipt.
            /// PagandoCupom adds each one only after a successful call, and the change in LerValor
            /// is this sum minus TotalCupom.
            /// </summary>
            public decimal TotalPago;
            public string FormaPagamento;
            /// <summary>
            /// The last payment as the scaled digit string sent to the printer; for example, 12.50
            /// is stored as "1250". It is passed unchanged to EPSON_NaoFiscal_Abrir_CCD.
            /// </summary>
            public string TotalValorPago;
            public int NrParcelas;
            //Alteração 11/08/2017 - Não estava indexada  - INICIO
            public int CasasDecimais;
            //Fim
        }

        /// <summary>
        /// The single receipt record of this driver instance. Since UltimoCupom is a struct,
        /// methods update it through this field directly; a local copy would not carry changes
        /// back.
        /// </summary>
        private UltimoCupom ultimoCupom = new UltimoCupom();

        #endregion

        #region Private

        /// <summary>
        /// Sends every error text of this class to DLL_Logs.AddErro; nothing is shown or thrown
        /// from here.
        /// </summary>
        private void ExibeErro(string MSGErro)
        {
            DLL_Logs.AddErro(MSGErro);
        }

        /// <summary>
        /// Turns a library return code into success or a logged message. The printer state is read
        /// into a 20-character buffer on each call. The result is true only when both that read and
        /// the given code are 0. Otherwise the six fields of the state buffer are decoded, and the
        /// text for the result code (T6) becomes the logged message. If the state read itself
        /// failed, a no-communication message is logged instead.
        /// </summary>
        private bool ReturnEpson(string Funcao, int Retorno)
        {
            try
            {
                bool retorno = false;

                string T1 = new string(' ', 2);
                string T2 = new string(' ', 2);
                string T3 = new string(' ', 4);
                string T4 = new string(' ', 4);
                string T5 = new string(' ', 4);
                string T6 = new string(' ', 4);

                // The library fills this buffer by reference. Its 20 characters cover the six
                // fields sliced below, which end at offset 20.
                string Temp = new string(' ', 20);
                string MSGErro = "";
                string retT2 = "";
                string retT3 = "";
                string retT4 = "";
                string retT5 = "";
                string retT6 = "";

                // This read runs even when Retorno is 0, so every wrapped command costs one more
                // exchange with the printer.
                int r = InterfaceEpson.EPSON_Obter_Estado_Impressora(ref Temp);
                if (r == 0)
                {
                    if (Retorno == 0)
                    {
                        retorno = true;
                    }
                    else
                    {
                        // Each field is hexadecimal text; getInteiro parses the first five, while
                        // T6 is compared as a 4-character code string in retornoT6.
                        T1 = getTexto(Temp, 0, 2); //int Tamanho; Description: Size of returned data structure store in command parameters = 30
                        T2 = getTexto(Temp, 2, 2); //int bytesAnteriores; Description: Size of bytes of the previous error = 0
                        T3 = getTexto(Temp, 4, 4); //ushort Estado; Description: Current state of the printer (a hexadecimal value)
                        T4 = getTexto(Temp, 8, 4); //ushort Status; Description: Printer status (a hexadecimal value)
                        T5 = getTexto(Temp, 12, 4); //ushort FlagsFiscais; Description: Flags used by fiscal printer (a hexadecimal value)
                        T6 = getTexto(Temp, 16, 4); //int CodigoResultado; Description: Returned code

                        // Of these decoded texts only retT6 is used for the message below; the
                        // others are computed and left unused by the shown code.
                        retT2 = retornoT2(T1, T2);
                        retT3 = retornoT3(T3);
                        retT4 = retornoT4(T4);
                        retT5 = retornoT5(T5);
                        retT6 = retornoT6(T6);
                    }
                }

                if (!retorno)
                {
                    MSGErro = Funcao;
                    // retT6 is empty only when the state read failed (r != 0) or retornoT6 threw.
                    // A failed command on a reachable printer always has retornoT6's text, at
                    // least "Erro desconhecido".
                    MSGErro = retT6.Trim() == string.Empty ? "PDV sem comunicação com o ECF! \n Verifique se o ECF está ligado." : retT6;
                    ExibeErro(MSGErro);
                }

                return retorno;
            }
            catch
            {
                // Any exception while decoding is logged with the fixed label "ReturnEpson" and
                // counts as failure.
                ExibeErro("ReturnEpson");
                return false;
            }
        }

        /// <summary>
        /// Builds the field-conversion error text. The first argument is parsed as hex into the
        /// error code, and the second is appended as the faulty field. For example, ("02", "03")
        /// gives "String com data inválida. - Campo com erro: 03". Code 0 returns the no-error text
        /// with nothing appended.
        /// </summary>
        private string retornoT2(string ST1erro, string ST1campo)
        {
            try
            {
                string erro = "";

                // Unparsable text yields 0 through getInteiro, which reads here as "no error".
                int valorErro = getInteiro(ST1erro);

                switch (valorErro)
                {
                    //Esse comando retorna o código indicativo do erro na conversão de uma string em um campo de um
                    //parâmetro de comando. Erros de campo devem ser retournedos quando uma string encontrar formato 
                    //incorreto para o campo segundo a classificação definida no capitulo 3
                    case 0:
                        erro = "Campos sem erro."; //Campos sem erro
                        break;
                    case 1:
                        erro = "Campo deve ser um ponteiro para string."; //Campo deve ser um ponteiro para string.
                        break;
                    case 2:
                        erro = "String com data inválida."; //String com data inválida/
                        break;
                    case 3:
                        erro = "String com hora inválida."; //String com hora inválida.
                        break;
                    case 4:
                        erro = "String não está vazia ou contém data inválida."; //String não está vazia ou contém data inválida.
                        break;
                    case 5:
                        erro = "String não está vazia ou contém hora inválida."; //String não está vazia ou contém hora inválida.
                        break;
                    case 6:
                        erro = "String não pode ser vazia."; //String não pode ser vazia.
                        break;
                    default:
                        erro = "Erro não mapeado.";
                        break;

                }

                //Toda vez que tiver erro, exibe o campo que está errado
                if (valorErro != 0)
                {
                    // The raw field text is appended as received, without decoding.
                    erro = erro + " - Campo com erro: " + ST1campo;
                }
                return erro;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Maps the port-access code to a message. The text is parsed as hex, so "0010" is 16 and
        /// reaches case 16, not 10. Any code without a case, 3 for instance, falls to the
        /// library-internal-error text.
        /// </summary>
        private string retornoT3(string ST2)
        {
            try
            {
                string retorno = "";

                switch (getInteiro(ST2))
                {
                    //Esse comando retorna o código do erro de acesso à porta de comunicação
                    case 0:
                        retorno = "Porta aberta com sucesso."; //Porta aberta com sucesso.
                        break;
                    case 1:
                        retorno = "Porta já está aberta."; //Porta já está aberta.
                        break;
                    case 2:
                        retorno = "Porta usada por outra aplicação."; //Porta usada por outra aplicação.
                        break;
                    case 4:
                        retorno = "Número de porta inválido."; //Número de porta inválido.
                        break;
                    case 5:
                        retorno = "Velocidade inválida."; //Velocidade inválida
                        break;
                    case 16:
                        retorno = "String não está vazia ou contém hora inválida."; //String não está vazia ou contém hora inválida..
                        break;
                    default:
                        retorno = "Erro interno da biblioteca."; //Erro interno da biblioteca.
                        break;
                }
                return retorno;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Decodes the printer status word by testing flags from the highest value down and
        /// subtracting each one found, so that later tests see only lower bits. Every flag found
        /// appends its text plus " - ". For example, "0408" is 1032: the 1024 flag selects the
        /// authentication-station text, and the remaining 8 adds "Sem papel - ".
        /// </summary>
        private string retornoT4(string ST3)
        {
            try
            {
                string retorno = "";

                bool terceiroBit = false;
                bool quartoBit = false;

                int decValor = getInteiro(ST3);

                // Offline is the first test, so its text starts the string and every later text is
                // appended after it.
                if (decValor >= 32768)
                {
                    retorno = "Impressora(Offline) - ";
                    decValor = decValor - 32768;
                }
                if (decValor >= 16384)
                {
                    retorno = retorno + "Erro de impressão - ";
                    decValor = decValor - 16384;
                }
                if (decValor >= 8192)
                {
                    retorno = retorno + "Tampa superior aberta - ";
                    decValor = decValor - 8192;
                }
                if (decValor >= 4096)
                {
                    retorno = retorno + "Estado da gaveta = 1 - ";
                    decValor = decValor - 4096;
                }
                // The 1024 and 512 flags are not reported alone; together they choose one of four
                // station texts below.
                if (decValor >= 1024)
                {
                    quartoBit = true;
                    decValor = decValor - 1024;
                }
                if (decValor >= 512)
                {
                    terceiroBit = true;
                    decValor = decValor - 512;
                }

                // Neither flag gives the online text, both give the MICR text, and each single
                // flag gives its own station text.
                if (!quartoBit && !terceiroBit)
                {
                    retorno = retorno + "Impressora Online - ";
                }
                else if (quartoBit && terceiroBit)
                {
                    retorno = retorno + "Leitura do MICR - ";
                }
                else if (quartoBit && !terceiroBit)
                {
                    retorno = retorno + "Estação Autenticação (TMH6000 e TMU675) - ";
                }
                else if (!quartoBit && terceiroBit)
                {
                    retorno = retorno + "Estação cheque - ";
                }

                // From here each remaining flag adds its own text; the value left after the 1 test
                // is not used.
                if (decValor >= 256)
                {
                    retorno = retorno + "Aguardando retirada do papel - ";
                    decValor = decValor - 256;
                }
                if (decValor >= 128)
                {
                    retorno = retorno + "Aguardando inserção do papel - ";
                    decValor = decValor - 128;
                }
                if (decValor >= 64)
                {
                    retorno = retorno + "Estado do sensor inferior da estação de cheque = 1 - ";
                    decValor = decValor - 64;
                }
                if (decValor >= 32)
                {
                    retorno = retorno + "Estado do sensor superior da estação do cheque = 1 - ";
                    decValor = decValor - 32;
                }
                if (decValor >= 16)
                {
                    retorno = retorno + "Estado do sensor de autenticação = 1 - ";
                    decValor = decValor - 16;
                }
                if (decValor >= 8)
                {
                    retorno = retorno + "Sem papel - ";
                    decValor = decValor - 8;
                }
                if (decValor >= 4)
                {
                    retorno = retorno + "Pouco papel - ";
                    decValor = decValor - 4;
                }
                if (decValor >= 2)
                {
                    retorno = retorno + "Sem papel - ";
                    decValor = decValor - 2;
                }
                if (decValor >= 1)
                {
                    retorno = retorno + "Pouco papel - ";
                    decValor = decValor - 1;
                }

                return retorno;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Decodes the fiscal-flags word in the same subtract-from-the-top way as retornoT4. Pairs
        /// of flags choose the mode and fiscal-memory texts, and the low remainder names the open
        /// document. For example, "C081" is 49281: both top flags give "Modo Fiscalizado", normal
        /// operation and normal memory follow, 128 gives an open sales period, and the remaining 1
        /// gives "Cupom Fiscal aberto".
        /// </summary>
        private string retornoT5(string ST4)
        {
            try
            {
                string retorno = "";

                bool fiscal = false;
                bool manufatura = false;
                bool fiscMemFiscal = false;
                bool memFiscCheia = false;
                bool memFiscEsg = false;

                bool periodoVendas = false;

                int decValor = getInteiro(ST4);

                // The 32768 and 16384 flags are read as a pair; only three of their four
                // combinations add a mode text.
                if (decValor >= 32768)
                {
                    fiscal = true;
                    decValor = decValor - 32768;
                }
                if (decValor >= 16384)
                {
                    manufatura = true;
                    decValor = decValor - 16384;
                }

                if (fiscal && manufatura)
                {
                    retorno = retorno + "Modo Fiscalizado - ";
                }
                else if (fiscal && !manufatura)
                {
                    retorno = retorno + "Modo manufatura (Não-Fiscalizado) - ";
                }
                else if (!fiscal && !manufatura)
                {
                    retorno = retorno + "Modo bloqueado - ";
                }

                // 4096 chooses between technical-intervention mode and normal operation; one of
                // the two texts is always appended.
                if (decValor >= 4096)
                {
                    fiscMemFiscal = true;
                    decValor = decValor - 4096;
                }
                if (fiscMemFiscal)
                {
                    retorno = retorno + "Modo de Intervenção Técnica - ";
                }
                else
                {
                    retorno = retorno + "Modo de operação normal - ";
                }

                // 2048 and 1024 together mean a memory read/write error; each alone means full or
                // running out; neither means normal.
                if (decValor >= 2048)
                {
                    memFiscCheia = true;
                    decValor = decValor - 2048;
                }
                if (decValor >= 1024)
                {
                    memFiscEsg = true;
                    decValor = decValor - 1024;
                }
                if (memFiscCheia && memFiscEsg)
                {
                    retorno = retorno + "Erro de leitura/escrita da Memória Fiscal - ";
                }
                else if (memFiscCheia && !memFiscEsg)
                {
                    retorno = retorno + "Memória Fiscal cheia - ";
                }
                else if (!memFiscCheia && memFiscEsg)
                {
                    retorno = retorno + "Memória Fiscal em esgotamento - ";
                }
                else if (!memFiscCheia && !memFiscEsg)
                {
                    retorno = retorno + "Memória Fiscal em operação normal - ";
                }

                // After 128 is removed, the value left should be the document type used by the
                // switch below.
                if (decValor >= 128)
                {
                    periodoVendas = true;
                    decValor = decValor - 128;
                }
                if (periodoVendas)
                {
                    retorno = retorno + "Período de vendas aberto - ";
                }
                else
                {
                    retorno = retorno + "Período de vendas fechado - ";
                }
                // Only 0, 1, 2, 3, 4, 8 and 9 add a text; any other remainder leaves the string as
                // built so far.
                switch (decValor)
                {
                    case 9:
                        retorno = retorno + "Cheque ou autenticação (TMH6000 e TMU675) - "; //Cheque ou autenticação (TMH6000 e TMU675)
                        break;
                    case 8:
                        retorno = retorno + "Comprovante Não-Fiscal - "; //Comprovante Não-Fiscal
                        break;
                    case 4:
                        retorno = retorno + "Relatório Gerencial - "; //Relatório Gerencial
                        break;
                    case 3:
                        retorno = retorno + "Estorno de Comprovante de Crédito ou Débito - "; //Estorno de Comprovante de Crédito ou Débito
                        break;
                    case 2:
                        retorno = retorno + "Comprovante de Crédito ou Débito - "; //Comprovante de Crédito ou Débito
                        break;
                    case 1:
                        retorno = retorno + "Cupom Fiscal aberto - "; //Cupom Fiscal aberto
                        break;
                    case 0:
                        retorno = retorno + "Documento fechado - "; //Documento fechado
                        break;
                }
                return retorno;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Maps the 4-character result code from the state buffer to a message by exact text
        /// comparison, with no number parsing. Codes are grouped by their leading digits: state,
        /// command framing, hardware, fiscal data, detail memory, fiscal day, values, sale items,
        /// non-fiscal documents and cheques.
        /// </summary>
        private string retornoT6(string ST5)
        {
            try
            {
                string retorno = "";

                // Upper-casing lets a reply like "020a" match the "020A" case.
                switch (ST5.ToUpper())
                {
                    case "0000":
                        retorno = "Resultado sem erro"; //Resultado sem erro
                        break;

                    case "0001":
                        retorno = "Erro interno"; //Erro interno
                        break;
                    case "0002":
                        retorno = "Erro de iniciação do equipamento"; //Erro de iniciação do equipamento
                        break;
                    case "0003":
                        retorno = "Erro de processo interno"; //Erro de processo interno
                        break;

                    case "0101":
                        retorno = "Comando inválido para o estado atual"; //Comando inválido para o estado atual
                        break;
                    case "0102":
                        retorno = "Comando inválido para o documento atual"; //Comando inválido para o documento atual
                        break;
                    case "0106":
                        retorno = "Comando aceito apenas fora de intervenção"; //Comando aceito apenas fora de intervenção
                        break;
                    case "0107":
                        retorno = "Comando aceito apenas dentro de intervenção"; //Comando aceito apenas dentro de intervenção
                        break;
                    case "0108":
                        retorno = "Comando inválido durante processo de scan"; //Comando inválido durante processo de scan
                        break;
                    case "0109":
                        retorno = "Excesso de intervenções"; //Excesso de intervenções
                        break;

                    case "0201":
                        retorno = "Comando com frame inválido"; //Comando com frame inválido
                        break;
                    case "0202":
                        retorno = "Comando inválido"; //Comando inválido
                        break;
                    case "0203":
                        retorno = "Campos em excesso"; //Campos em excesso
                        break;
                    case "0204":
                        retorno = "Campos em falta"; //Campos em falta
                        break;
                    case "0205":
                        retorno = "Campo não opcional"; //Campo não opcional
                        break;
                    case "0206":
                        retorno = "Campo alfanumérico inválido"; //Campo alfanumérico inválido
                        break;
                    case "0207":
                        retorno = "Campo alfabético inválido"; //Campo alfabético inválido
                        break;
                    case "0208":
                        retorno = "Campo numérico inválido"; //Campo numérico inválido
                        break;
                    case "0209":
                        retorno = "Campo binário inválido"; //Campo binário inválido
                        break;
                    case "020A":
                        retorno = "Campo imprimível inválido"; //Campo imprimível inválido
                        break;
                    case "020B":
                        retorno = "Campo hexadecimal inválido"; //Campo hexadecimal inválido
                        break;
                    case "020C":
                        retorno = "Campo data inválido"; //Campo data inválido
                        break;
                    case "020D":
                        retorno = "Campo hora inválido"; //Campo hora inválido
                        break;
                    case "020E":
                        retorno = "Campo com atributos de impressão inválidos"; //Campo com atributos de impressão inválidos
                        break;
                    case "020F":
                        retorno = "Campo booleano inválido"; //Campo booleano inválido
                        break;
                    case "0210":
                        retorno = "Campo com tamanho inválido"; //Campo com tamanho inválido
                        break;
                    case "0211":
                        retorno = "Extensão de comando inválida"; //Extensão de comando inválida
                        break;
                    case "0212":
                        retorno = "Código de barra não permitido"; //Código de barra não permitido
                        break;
                    case "0213":
                        retorno = "Atributos de impressão não permitidos"; //Atributos de impressão não permitidos
                        break;
                    case "0214":
                        retorno = "Atributos de impressão inválidos"; //Atributos de impressão inválidos
                        break;
                    case "0215":
                        retorno = "Código de barras incorretamente definido"; //Código de barras incorretamente definido
                        break;
                    case "0217":
                        retorno = "Comando invalido para a porta selecionada"; //Comando invalido para a porta selecionada
                        break;

                    case "0301":
                        retorno = "Erro de hardware"; //Erro de hardware
                        break;
                    case "0302":
                        retorno = "Impressora não está pronta"; //Impressora não está pronta
                        break;
                    case "0303":
                        retorno = "Erro de Impressão"; //Erro de Impressão
                        break;
                    case "0304":
                        retorno = "Falta de papel"; //Falta de papel
                        break;
                    case "0305":
                        retorno = "Pouco papel disponível"; //Pouco papel disponível
                        break;
                    case "0306":
                        retorno = "Erro em carga ou expulsão do papel"; //Erro em carga ou expulsão do papel
                        break;
                    case "0307":
                        retorno = "Característica não suportada pela impressora"; //Característica não suportada pela impressora
                        break;
                    case "0308":
                        retorno = "Erro de display"; //Erro de display
                        break;
                    case "0309":
                        retorno = "Seqüência de scan inválida"; //Seqüência de scan inválida
                        break;
                    case "300A":
                        retorno = "Número de área de recorte inválido"; //Número de área de recorte inválido
                        break;
                    case "300B":
                        retorno = "Scanner não preparado"; //Scanner não preparado
                        break;
                    case "300C":
                        retorno = "Qualidade de Logotipo não suportada pela impressora"; //Qualidade de Logotipo não suportada pela impressora
                        break;
                    case "030E":
                        retorno = "Erro de leitura do microcódigo"; //Erro de leitura do microcódigo
                        break;

                    case "0401":
                        retorno = "Número de série inválido"; //Número de série inválido
                        break;
                    case "0402":
                        retorno = "Requer dados de fiscalização já configurados"; //Requer dados de fiscalização já configurados
                        break;

                    case "0501":
                        retorno = "Data / Hora não configurada"; //Data / Hora não configurada
                        break;
                    case "0502":
                        retorno = "Data inválida"; //Data inválida
                        break;
                    case "0503":
                        retorno = "Data em intervalo inválido"; //Data em intervalo inválido
                        break;
                    case "0504":
                        retorno = "Nome operador inválido"; //Nome operador inválido
                        break;
                    case "0505":
                        retorno = "Número de caixa inválido"; //Número de caixa inválido
                        break;
                    case "0508":
                        retorno = "Dados de Cabeçalho ou rodapé inválidos"; //Dados de Cabeçalho ou rodapé inválidos
                        break;
                    case "0509":
                        retorno = "Excesso de fiscalização"; //Excesso de fiscalização
                        break;


                    case "500C":
                        retorno = "Número máximo de meios de pagamento já definidos"; //Número máximo de meios de pagamento já definidos
                        break;
                    case "050D":
                        retorno = "Meio de pagamento já definido"; //Meio de pagamento já definido
                        break;
                    case "050E":
                        retorno = "Meio de pagamento inválido"; //Meio de pagamento inválido
                        break;
                    case "050F":
                        retorno = "Descrição do meio de pagamento inválido"; //Descrição do meio de pagamento inválido
                        break;
                    case "0510":
                        retorno = "Valor máximo de desconto inválido"; //Valor máximo de desconto inválido
                        break;
                    case "0513":
                        retorno = "Logotipo do usuário inválido"; //Logotipo do usuário inválido
                        break;
                    case "0514":
                        retorno = "Seqüência de logotipo inválido"; //Seqüência de logotipo inválido
                        break;
                    case "0515":
                        retorno = "Configuração de display inválida"; //Configuração de display inválida
                        break;
                    case "0516":
                        retorno = "Dados do MICR inválidos"; //Dados do MICR inválidos
                        break;
                    case "0517":
                        retorno = "Campo de endereço inválido"; //Campo de endereço inválido
                        break;
                    case "0518":
                        retorno = "Nome da loja não definido"; //Nome da loja não definido
                        break;
                    case "0519":
                        retorno = "Dados fiscais não definidos"; //Dados fiscais não definidos
                        break;
                    case "510A":
                        retorno = "Número seqüencial do ECF inválido"; //Número seqüencial do ECF inválido
                        break;
                    case "510B":
                        retorno = "Simbologia do GT inválida, devem ser todos diferentes"; //Simbologia do GT inválida, devem ser todos diferentes
                        break;
                    case "510C":
                        retorno = "Número de CNPJ inválido"; //Número de CNPJ inválido
                        break;
                    case "051D":
                        retorno = "Senha de fiscalização inválida"; //Senha de fiscalização inválida
                        break;
                    case "051E":
                        retorno = "Último documento deve ser uma redução Z"; //Último documento deve ser uma redução Z
                        break;
                    case "051F":
                        retorno = "Símbolo da moeda igual ao atualmente cadastrado"; //Símbolo da moeda igual ao atualmente cadastrado
                        break;
                    case "0520":
                        retorno = "Identificação da alíquota não cadastrada"; //Identificação da alíquota não cadastrada
                        break;
                    case "0521":
                        retorno = "Alíquota não cadastrada"; //Alíquota não cadastrada
                        break;

                    case "0601":
                        retorno = "Memória de Fita-detalhe esgotada"; //Memória de Fita-detalhe esgotada
                        break;
                    case "0605":
                        retorno = "Número de série invalido para a Memória de Fita-detalhe"; //Número de série invalido para a Memória de Fita-detalhe
                        break;
                    case "0606":
                        retorno = "Memória de Fita-detalhe não iniciada"; //Memória de Fita-detalhe não iniciada
                        break;
                    case "0607":
                        retorno = "Memória de Fita-detalhe não pode estar iniciada"; //Memória de Fita-detalhe não pode estar iniciada
                        break;
                    case "0608":
                        retorno = "Número de série da Memória de Fita-detalhe não confere"; //Número de série da Memória de Fita-detalhe não confere
                        break;
                    case "0609":
                        retorno = "Erro Interno na Memória de Fita-detalhe"; //Erro Interno na Memória de Fita-detalhe
                        break;

                    case "0701":
                        retorno = "Valor inválido para o número do registro"; //Valor inválido para o número do registro
                        break;
                    case "0702":
                        retorno = "Valor inválido para o número do item"; //Valor inválido para o número do item
                        break;
                    case "0703":
                        retorno = "Intervalo inválido para a leitura da MFD"; //Intervalo inválido para a leitura da MFD
                        break;
                    case "0704":
                        retorno = "Número de usuário inválido para MFD"; //Número de usuário inválido para MFD
                        break;

                    case "0801":
                        retorno = "Comando inválido com jornada fiscal fechada"; //Comando inválido com jornada fiscal fechada
                        break;
                    case "0802":
                        retorno = "Comando inválido com jornada fiscal aberta"; //Comando inválido com jornada fiscal aberta
                        break;
                    case "0803":
                        retorno = "Memória Fiscal esgotada"; //Memória Fiscal esgotada
                        break;
                    case "0804":
                        retorno = "Jornada fiscal deve ser fechada"; //Jornada fiscal deve ser fechada
                        break;
                    case "0805":
                        retorno = "Não há meios de pagamento definidos"; //Não há meios de pagamento definidos
                        break;
                    case "0806":
                        retorno = "Excesso de meios de pagamento utilizados na jornada fiscal"; //Excesso de meios de pagamento utilizados na jornada fiscal
                        break;
                    case "0807":
                        retorno = "Jornada fiscal sem movimento de vendas"; //Jornada fiscal sem movimento de vendas
                        break;
                    case "0808":
                        retorno = "Intervalo de jornada fiscal inválido"; //Intervalo de jornada fiscal inválido
                        break;
                    case "0809":
                        retorno = "Existem mais dados para serem lidos"; //Existem mais dados para serem lidos
                        break;
                    case "800A":
                        retorno = "Não existem mais dados para serem lidos"; //Não existem mais dados para serem lidos
                        break;

                    case "800B":
                        retorno = "Não pode abrir jornada fiscal"; //Não pode abrir jornada fiscal
                        break;
                    case "800C":
                        retorno = "Não pode fechar jornada fiscal"; //Não pode fechar jornada fiscal
                        break;
                    case "080D":
                        retorno = "Limite máximo do período fiscal atingido"; //Limite máximo do período fiscal atingido
                        break;
                    case "080E":
                        retorno = "Limite máximo do período fiscal não atingido"; //Limite máximo do período fiscal não atingido
                        break;
                    case "080F":
                        retorno = "Abertura da jornada fiscal não permitida"; //Abertura da jornada fiscal não permitida
                        break;

                    case "0901":
                        retorno = "Valor muito grande"; //Valor muito grande
                        break;
                    case "0902":
                        retorno = "Valor muito pequeno"; //Valor muito pequeno
                        break;
                    case "0903":
                        retorno = "Itens em excesso"; //Itens em excesso
                        break;
                    case "0904":
                        retorno = "Alíquotas em excesso"; //Alíquotas em excesso
                        break;
                    case "0905":
                        retorno = "Desconto ou acréscimos em excesso"; //Desconto ou acréscimos em excesso
                        break;
                    case "0906":
                        retorno = "Meios de pagamento em excesso"; //Meios de pagamento em excesso
                        break;
                    case "0907":
                        retorno = "Item não encontrado"; //Item não encontrado
                        break;
                    case "0908":
                        retorno = "Meio de pagamento não encontrado"; //Meio de pagamento não encontrado
                        break;
                    case "0909":
                        retorno = "Total nulo"; //Total nulo
                        break;
                    case "900C":
                        retorno = "Tipo de pagamento não definido"; //Tipo de pagamento não definido
                        break;
                    case "090F":
                        retorno = "Alíquota não encontrada"; //Alíquota não encontrada
                        break;
                    case "0910":
                        retorno = "Alíquota inválida"; //Alíquota inválida
                        break;
                    case "0911":
                        retorno = "Excesso de meios de pagamento com CDC"; //Excesso de meios de pagamento com CDC
                        break;
                    case "0912":
                        retorno = "Meio de pagamento com CDC já emitido"; //Meio de pagamento com CDC já emitido
                        break;
                    case "0913":
                        retorno = "Meio de pagamento com CDC ainda não emitido"; //Meio de pagamento com CDC ainda não emitido
                        break;
                    case "0914":
                        retorno = "Leitura da Memória Fiscal – intervalo CRZ inválido"; //Leitura da Memória Fiscal – intervalo CRZ inválido
                        break;
                    case "0915":
                        retorno = "Leitura da Memória Fiscal – intervalo de data inválido"; //Leitura da Memória Fiscal – intervalo de data inválido
                        break;

                    case "0A01":
                        retorno = "Operação não permitida após desconto / acréscimo"; //Operação não permitida após desconto / acréscimo
                        break;
                    case "0A02":
                        retorno = "Operação não permitida após registro de pagamentos"; //Operação não permitida após registro de pagamentos
                        break;
                    case "0A03":
                        retorno = "Tipo de item inválido"; //Tipo de item inválido
                        break;
                    case "0A04":
                        retorno = "Linha de descrição em branco"; //Linha de descrição em branco
                        break;
                    case "0A05":
                        retorno = "Quantidade muito pequena"; //Quantidade muito pequena
                        break;
                    case "0A06":
                        retorno = "Quantidade muito grande"; //Quantidade muito grande
                        break;
                    case "0A07":
                        retorno = "Total do item com valor muito alto"; //Total do item com valor muito alto
                        break;
                    case "0A08":
                        retorno = "Operação não permitida antes do registro de pagamentos"; //Operação não permitida antes do registro de pagamentos
                        break;
                    case "0A09":
                        retorno = "Registro de pagamento incompleto"; //Registro de pagamento incompleto
                        break;
                    case "0A0A":
                        retorno = "Registro de pagamento finalizado"; //Registro de pagamento finalizado
                        break;
                    case "0A0B":
                        retorno = "Valor pago inválido"; //Valor pago inválido
                        break;
                    case "0A0C":
                        retorno = "Valor de desconto ou acréscimo não permitido"; //Valor de desconto ou acréscimo não permitido
                        break;
                    case "0A0E":
                        retorno = "Valor não pode ser zero"; //Valor não pode ser zero
                        break;
                    case "0A0F":
                        retorno = "Operação não permitida antes do registro de itens"; //Operação não permitida antes do registro de itens
                        break;
                    case "0A11":
                        retorno = "Cancelamento de desconto e acréscimo somente para item atual"; //Cancelamento de desconto e acréscimo somente para item atual
                        break;
                    case "0A12":
                        retorno = "Não foi possível cancelar último Cupom Fiscal"; //Não foi possível cancelar último Cupom Fiscal
                        break;
                    case "0A13":
                        retorno = "Último Cupom Fiscal não encontrado"; //Último Cupom Fiscal não encontrado
                        break;
                    case "0A14":
                        retorno = "Último Comprovante Não-Fiscal não encontrado"; //Último Comprovante Não-Fiscal não encontrado
                        break;
                    case "0A15":
                        retorno = "Cancelamento de CDC necessária"; //Cancelamento de CDC necessária
                        break;
                    case "0A16":
                        retorno = "Número de item em Cupom Fiscal inválido"; //Número de item em Cupom Fiscal inválido
                        break;
                    case "0A17":
                        retorno = "Operação somente permitida após subtotalização"; //Operação somente permitida após subtotalização
                        break;
                    case "0A18":
                        retorno = "Operação somente permitida durante a venda de itens"; //Operação somente permitida durante a venda de itens
                        break;
                    case "0A19":
                        retorno = "Operação não permitida em item com desconto ou acréscimo"; //Operação não permitida em item com desconto ou acréscimo
                        break;
                    case "0A1A":
                        retorno = "Dígitos de quantidade inválidos"; //Dígitos de quantidade inválidos
                        break;
                    case "0A1B":
                        retorno = "Dígitos de valor unitário inválido"; //Dígitos de valor unitário inválido
                        break;
                    case "0A1C":
                        retorno = "Não há desconto ou acréscimo a cancelar"; //Não há desconto ou acréscimo a cancelar
                        break;
                    case "0A1D":
                        retorno = "Não há item para cancelar"; //Não há item para cancelar
                        break;
                    case "0A1E":
                        retorno = "Desconto ou acréscimo somente no item atual"; //Desconto ou acréscimo somente no item atual
                        break;
                    case "0A1F":
                        retorno = "Desconto ou acréscimo já efetuado"; //Desconto ou acréscimo já efetuado
                        break;
                    case "0A20":
                        retorno = "Desconto ou acréscimo nulo não permitido"; //Desconto ou acréscimo nulo não permitido
                        break;
                    case "0A21":
                        retorno = "Valor unitário inválido"; //Valor unitário inválido
                        break;
                    case "0A22":
                        retorno = "Quantidade inválida"; //Quantidade inválida
                        break;
                    case "0A23":
                        retorno = "Código de item inválido"; //Código de item inválido
                        break;
                    case "0A24":
                        retorno = "Descrição inválida"; //Descrição inválida
                        break;
                    case "0A25":
                        retorno = "Operação de desconto ou acréscimo não permitida"; //Operação de desconto ou acréscimo não permitida
                        break;
                    case "0A26":
                        retorno = "Mensagem promocional já impressa"; //Mensagem promocional já impressa
                        break;
                    case "0A27":
                        retorno = "Linhas adicionais não podem ser impressas"; //Linhas adicionais não podem ser impressas
                        break;
                    case "0A28":
                        retorno = "Dados do consumidor já impresso"; //Dados do consumidor já impresso
                        break;
                    case "0A29":
                        retorno = "Dados do consumidor somente no fim do documento"; //Dados do consumidor somente no fim do documento
                        break;
                    case "0A2A":
                        retorno = "Dados do consumidor somente no inicio do documento"; //Dados do consumidor somente no inicio do documento
                        break;
                    case "0A2B":
                        retorno = "Comando Inválido para o item"; //Comando Inválido para o item
                        break;

                    case "0E01":
                        retorno = "Número de linhas em documento excedido"; //Número de linhas em documento excedido
                        break;
                    case "0E02":
                        retorno = "Número do relatório inválido"; //Número do relatório inválido
                        break;

                    case "0E03":
                        retorno = "Operação não permitida após registro de itens"; //Operação não permitida após registro de itens
                        break;
                    case "0E04":
                        retorno = "Registro de valor nulo não permitido"; //Registro de valor nulo não permitido
                        break;
                    case "0E05":
                        retorno = "Não há desconto a cancelar"; //Não há desconto a cancelar
                        break;
                    case "0E06":
                        retorno = "Não há acréscimo a cancelar"; //Não há acréscimo a cancelar
                        break;
                    case "0E07":
                        retorno = "Operação somente permitida após subtotalização"; //Operação somente permitida após subtotalização
                        break;
                    case "0E08":
                        retorno = "Operação somente permitida durante registro de itens"; //Operação somente permitida durante registro de itens
                        break;
                    case "0E09":
                        retorno = "Operação não-fiscal inválida"; //Operação não-fiscal inválida
                        break;
                    case "0E0A":
                        retorno = "Último comprovante Não-Fiscal não encontrado"; //Último comprovante Não-Fiscal não encontrado
                        break;
                    case "0E0B":
                        retorno = "Meio de pagamento não encontrado"; //Meio de pagamento não encontrado
                        break;
                    case "0E0C":
                        retorno = "Não foi possível imprimir nova via"; //Não foi possível imprimir nova via
                        break;
                    case "0E0D":
                        retorno = "Não foi possível realizar reimpressão"; //Não foi possível realizar reimpressão
                        break;
                    case "0E0E":
                        retorno = "Não foi possível imprimir nova parcela"; //Não foi possível imprimir nova parcela
                        break;
                    case "0E0F":
                        retorno = "Não há mais parcelas a imprimir"; //Não há mais parcelas a imprimir
                        break;
                    case "0E10":
                        retorno = "Registro de item Não-Fiscal inválido"; //Registro de item Não-Fiscal inválido
                        break;
                    case "0E11":
                        retorno = "Desconto ou acréscimo já efetuado"; //Desconto ou acréscimo já efetuado
                        break;
                    case "0E12":
                        retorno = "Valor de desconto ou acréscimo inválido"; //Valor de desconto ou acréscimo inválido
                        break;
                    case "0E13":
                        retorno = "Não foi possível cancelar o item"; //Não foi possível cancelar o item
                        break;
                    case "0E14":
                        retorno = "Itens em excesso"; //Itens em excesso
                        break;
                    case "0E15":
                        retorno = "Operação Não-Fiscal não cadastrada"; //Operação Não-Fiscal não cadastrada
                        break;
                    case "0E16":
                        retorno = "Excesso de relatórios / operações não-fiscais cadastradas"; //Excesso de relatórios / operações não-fiscais cadastradas
                        break;
                    case "0E17":
                        retorno = "Relatório não encontrado"; //Relatório não encontrado
                        break;
                    case "0E18":
                        retorno = "Comando não permitido"; //Comando não permitido
                        break;
                    case "0E19":
                        retorno = "Comando não permitido em operações não-fiscais para movimento de monetário"; //Comando não permitido em operações não-fiscais para movimento de monetário
                        break;
                    case "0E1A":
                        retorno = "Comando permitido apenas em operações não-fiscais para movimento de monetário"; //Comando permitido apenas em operações não-fiscais para movimento de monetário
                        break;
                    case "0E1B":
                        retorno = "Número de parcelas inválido para a emissão de CCD"; //Número de parcelas inválido para a emissão de CCD
                        break;
                    case "0E1C":
                        retorno = "Operação não fiscal já cadastrada"; //Operação não fiscal já cadastrada
                        break;
                    case "0E1D":
                        retorno = "Relatório gerencial já cadastrado"; //Relatório gerencial já cadastrado
                        break;
                    case "0E1E":
                        retorno = "Relatório Gerencial Inválido"; //Relatório Gerencial Inválido
                        break;

                    case "3001":
                        retorno = "Configuração de cheque não registrada"; //Configuração de cheque não registrada
                        break;
                    case "3002":
                        retorno = "Configuração de cheque não encontrada"; //Configuração de cheque não encontrada
                        break;
                    case "3003":
                        retorno = "Valor do cheque já impresso"; //Valor do cheque já impresso
                        break;
                    case "3004":
                        retorno = "Nominal ao cheque já impresso"; //Nominal ao cheque já impresso
                        break;
                    case "3005":
                        retorno = "Linhas adicionais no cheque já impresso"; //Linhas adicionais no cheque já impresso
                        break;
                    case "3006":
                        retorno = "Autenticação já impressa"; //Autenticação já impressa
                        break;
                    case "3007":
                        retorno = "Número máximo de autenticações já impresso"; //Número máximo de autenticações já impresso
                        break;
                    // Any code without a case still gets a non-empty text, so ReturnEpson logs
                    // this instead of the no-communication message.
                    default:
                        retorno = "Erro desconhecido";
                        break;
                }

                return retorno;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the drawer flag from the status word at offset 8 of a 20-character printer-state
        /// buffer. The three higher flags are removed first, so the 4096 test sees the drawer bit
        /// alone. For example, "9000" is 36864; removing 32768 leaves 4096, which gives true.
        /// DRABERIX_LerStatus reports true as a closed drawer.
        /// </summary>
        private bool getEstadoGaveta(string Temp)
        {
            try
            {
                bool retorno = false;

                string ST4 = new string(' ', 4);

                ST4 = getTexto(Temp, 8, 4);
                int decValor = getInteiro(ST4);

                if (decValor >= 32768)
                {
                    decValor = decValor - 32768;
                }
                if (decValor >= 16384)
                {
                    decValor = decValor - 16384;
                }
                if (decValor >= 8192)
                {
                    decValor = decValor - 8192;
                }
                // Bits below 4096 do not affect this test because only the higher flags were
                // subtracted.
                retorno = decValor >= 4096 ? true : false;

                return retorno;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when none of the four low paper flags (8, 4, 2, 1) of the status word
        /// is set. For example, "0100" (256) is stripped to 0 and gives true, while "0008" gives
        /// false. Unparsable text parses as 0 and therefore also reads as paper present.
        /// </summary>
        private bool getEstadoPapel(string Temp)
        {
            try
            {
                bool retorno = true;
                string ST4 = new string(' ', 4);
                int decValor = 0;
                ST4 = getTexto(Temp, 8, 4);
                decValor = getInteiro(ST4);

                // Every flag from 32768 down to 16 is removed so that only the paper bits remain
                // for the checks below.
                decValor -= decValor >= 32768 ? 32768 : 0;
                decValor -= decValor >= 16384 ? 16384 : 0;
                decValor -= decValor >= 8192 ? 8192 : 0;
                decValor -= decValor >= 4096 ? 4096 : 0;
                decValor -= decValor >= 1024 ? 1024 : 0;
                decValor -= decValor >= 512 ? 512 : 0;
                decValor -= decValor >= 256 ? 256 : 0;
                decValor -= decValor >= 128 ? 128 : 0;
                decValor -= decValor >= 64 ? 64 : 0;
                decValor -= decValor >= 32 ? 32 : 0;
                decValor -= decValor >= 16 ? 16 : 0;
                //Esses campos ("8", "4","2" e o "1") informam o estado do papel.

                retorno = retorno & (decValor >= 8 ? false : true); // tem o valor 8
                // The & chain keeps retorno false once any paper flag has been seen; each flag is
                // subtracted before the next, smaller test.
                decValor -= decValor >= 8 ? 8 : 0;
                retorno = retorno & (decValor >= 4 ? false : true); // tem o valor 4
                decValor -= decValor >= 4 ? 4 : 0;
                retorno = retorno & (decValor >= 2 ? false : true); // tem o valor 2
                decValor -= decValor >= 2 ? 2 : 0;
                retorno = retorno & (decValor >= 1 ? false : true); // tem o valor 1
                return retorno;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses hexadecimal text, so "FF" gives 255 and "8000" gives 32768. Empty or non-hex text
        /// gives 0 instead of throwing, and callers treat that as a clear word.
        /// </summary>
        private int getInteiro(string Retorno)
        {
            try
            {
                //'FF' passa a ser '255' e no inteiro de '255' coloca '00FF 
                int retorno = int.Parse(Retorno, System.Globalization.NumberStyles.HexNumber);

                return retorno;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Cuts text to at most the given length by keeping its first characters; shorter text is
        /// returned unchanged and is not padded. A null argument throws, because no catch is
        /// present here.
        /// </summary>
        private string setTamanho(string xTexto, int tamanho)
        {
            if (xTexto.Length > tamanho)
            {
                xTexto = getTexto(xTexto, 0, tamanho);
            }
            return xTexto;
        }

        /// <summary>
        /// Turns the caller's payment code into the form name sent to the printer: 1 to 5 map to
        /// the listed names, and any other code, 0 included, becomes "Dinheiro".
        /// </summary>
        private string getFormaPagamento(int codigo)
        {
            try
            {
                string retorno = "Dinheiro";
                switch (codigo)
                {
                    case 1:
                        retorno = "Dinheiro";
                        break;
                    case 2:
                        retorno = "Ticket";
                        break;
                    case 3:
                        retorno = "Cheque";
                        break;
                    case 4:
                        retorno = "Cartao";
                        break;
                    case 5:
                        retorno = "Outros";
                        break;
                }
                return retorno;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Joins the lines into one printable block, skipping null or blank entries and ending each
        /// kept line with "\n". For example, "A", " ", null, "B" gives "A\nB\n". A null list throws
        /// inside the try, and the result is "".
        /// </summary>
        private string getTexto(List<string> Texto)
        {
            try
            {
                string texto = "";
                for (int qtd = Texto.Count, i = 0; i < qtd; i++)
                {
                    if (Texto[i] != null && Texto[i].Trim() != "")
                    {
                        texto = texto + Texto[i] + "\n";
                    }
                }
                return texto;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Safe substring used for every fixed-width field read. When the text is too short for
        /// index plus length, the result is "" instead of an exception, so callers then convert an
        /// empty field.
        /// </summary>
        private string getTexto(string xTexto, int index, int tamanho)
        {
            try
            {
                string texto = "";
                if (xTexto.Length >= (index + tamanho))
                {
                    texto = xTexto.Substring(index, tamanho);
                }
                return texto;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Formats an amount as the implied-decimal digit string the printer expects. The value is
        /// rounded to decValor places, multiplied by 10^decValor and printed without a separator.
        /// For example, 1.5 with 2 places gives "150", and 0.5 gives "50", which is padded to
        /// "050". Halves round away from zero, so 2.345 becomes 2.35 and then "235".
        /// </summary>
        private string getValor(decimal Valor, int decValor)
        {
            try
            {
                decimal decRetorno = Math.Round(Valor, decValor, MidpointRounding.AwayFromZero);
                string retorno = "0";

                // The scaling runs in double, so the decimal result is converted before
                // multiplying.
                double decEspaco = Math.Pow(10, decValor);
                double texto = Convert.ToDouble(decRetorno);
                texto = texto * decEspaco;
                retorno = texto.ToString();

                // Padding to decValor + 1 digits keeps at least one digit in front of the implied
                // decimals.
                int tamanho = decValor + 1;

                if (retorno.Length < tamanho)
                {
                    retorno = retorno.PadLeft(tamanho, '0');
                }

                return retorno;
            }
            catch
            {
                return "0";
            }
        }

        /// <summary>
        /// Reverse of the other getValor: inserts a comma decValor characters from the right and
        /// hands the text to ConvertValue.ToDecimal. For example, "1235" with 2 places becomes
        /// "12,35".
        /// </summary>
        private decimal getValor(string xValor, int decValor)
        {
            try
            {
                decimal retorno = 0;

                // Null characters from the library buffers become spaces so that Trim removes them
                // with any padding.
                xValor = xValor.Replace('\0', ' ').Trim();

                // When the text is shorter than decValor, the comma goes at the front, and
                // pontoIni zeros are added after it.
                int pontoPos = xValor.Length >= decValor ? xValor.Length - decValor : 0;
                int pontoIni = xValor.Length < decValor ? decValor - xValor.Length : 0;

                // For example, "5" with 2 places gives pontoPos 0 and pontoIni 1, so ",0" is
                // inserted to form ",05"; an empty field becomes ",00".
                string ponto = ",".PadRight(1 + pontoIni, '0');

                xValor = xValor.Insert(pontoPos, ponto);

                retorno = Draberix.Class.ConvertValue.ToDecimal(xValor);

                return retorno;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Makes sure a fiscal day is open before a receipt or cash movement. It reads the
        /// 67-character day-data buffer and decides from two flags whether to call
        /// EPSON_RelatorioFiscal_Abrir_Dia. True means the caller may go on.
        /// </summary>
        private bool abreJornada(string Funcao)
        {
            try
            {

                bool retorno = false;

                // Offsets 64 to 66 are used from this buffer: 64 is the X flag, 65 the movement
                // flag read by DRABERIX_LerStatus, and 66 the Z flag.
                string Temp = new string(' ', 67);

                retorno = ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Dados_Jornada(ref Temp)); //Dados Redução Z

                // Each flag is one character; any value other than 1 counts as "no".
                string ST1 = getTexto(Temp, 66, 1);//Flag que informa se a Redução Z do ultimo dia foi feita. 1=Sim; 2=Não.
                string ST2 = getTexto(Temp, 64, 1); //Flag que informa se a leitura X do ultimo dia foi feita. 1=Sim; 2=Não.

                bool StpLerZ = Draberix.Class.ConvertValue.ToInt(ST1) == 1 ? true : false;
                bool StpLerX = Draberix.Class.ConvertValue.ToInt(ST2) == 1 ? true : false;

                // When the "X" flag is not 1, the day is opened only if the "Z" flag is 1, and the
                // result is true only when that opening succeeds. When the "X" flag is 1, the day is
                // already open and true is returned without calling the printer.
                if (!StpLerX) //Se o Dia NÃO esta aberto
                {
                    if (StpLerZ) // Verifica se a Redução Z do ultimo dia foi feita.
                    {
                        retorno = ReturnEpson(Funcao, InterfaceEpson.EPSON_RelatorioFiscal_Abrir_Dia());
                    }

                    return retorno ? StpLerZ : false;
                }

                return StpLerX;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the current receipt total from a 13-character field at offset 8 of the
        /// receipt-state buffer, with 2 implied decimals. The ReturnEpson result is not checked, so
        /// a failed read still goes through getValor, and the failure is only logged.
        /// </summary>
        private decimal getValorTotal(string Funcao)
        {
            try
            {

                decimal retorno = 0;

                string Temp = new string(' ', 57);

                ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Estado_Cupom(ref Temp));

                string ST2 = getTexto(Temp, 8, 13);
                retorno = getValor(ST2, 2);

                return retorno;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads the counters buffer once per call and returns one counter as an int. A failed read
        /// leaves ST1 empty, so the result is whatever ConvertValue.ToInt gives for "".
        /// </summary>
        private int getContador(string Funcao, enmContador Contador)
        {
            try
            {
                int retorno = 0;

                string Temp = new string(' ', 85);

                // Each counter is a 6-character field at 6-character steps; CLX is the last, at 78.
                // On a failed read the empty field converts through ToInt.
                bool Estado = ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Contadores(ref Temp));
                string ST1 = "";

                if (Estado)
                {
                    // Each case uses offset 6 × the enum value; adding a counter means extending
                    // the enum, this switch and the 85-character buffer together.
                    switch (Contador)
                    {
                        case enmContador.COO:
                            ST1 = getTexto(Temp, 0, 6);
                            break;
                        case enmContador.CRZ:
                            ST1 = getTexto(Temp, 6, 6);
                            break;
                        case enmContador.CRO:
                            ST1 = getTexto(Temp, 12, 6);
                            break;
                        case enmContador.GNF:
                            ST1 = getTexto(Temp, 18, 6);
                            break;
                        case enmContador.CDC:
                            ST1 = getTexto(Temp, 24, 6);
                            break;
                        case enmContador.NFC:
                            ST1 = getTexto(Temp, 30, 6);
                            break;
                        case enmContador.GRG:
                            ST1 = getTexto(Temp, 36, 6);
                            break;
                        case enmContador.CCF:
                            ST1 = getTexto(Temp, 42, 6);
                            break;
                        case enmContador.CFC:
                            ST1 = getTexto(Temp, 48, 6);
                            break;
                        case enmContador.CFD:
                            ST1 = getTexto(Temp, 54, 6);
                            break;
                        case enmContador.DFI:
                            ST1 = getTexto(Temp, 60, 6);
                            break;
                        case enmContador.NCN:
                            ST1 = getTexto(Temp, 66, 6);
                            break;
                        case enmContador.UCF:
                            ST1 = getTexto(Temp, 72, 6);
                            break;
                        case enmContador.CLX:
                            ST1 = getTexto(Temp, 78, 6);
                            break;
                    }
                }
                retorno = Draberix.Class.ConvertValue.ToInt(ST1);

                return retorno;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// True only when the receipt-state read succeeds and its first two characters convert to
        /// 1; a failed read is reported as no open receipt.
        /// </summary>
        private bool existeCupomAberto(string Funcao)
        {
            try
            {

                bool retorno = false;

                string Temp = new string(' ', 57);

                retorno = ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Estado_Cupom(ref Temp));

                bool aberto = false;

                if (retorno)
                {
                    string ST1 = getTexto(Temp, 0, 2);
                    aberto = Draberix.Class.ConvertValue.ToInt(ST1) == 1 ? true : false;
                }

                return retorno ? aberto : false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// These overloads fill missing values with zero, so calling with a number alone also
        /// clears the total and the paid sum. AbrirCupom relies on this to start each receipt's
        /// change calculation from zero.
        /// </summary>
        private void setUltimoCupom(int NrCupom)
        {
            setUltimoCupom(NrCupom, 0, 0);
        }

        private void setUltimoCupom(int NrCupom, decimal ValorTotal)
        {
            setUltimoCupom(NrCupom, ValorTotal, 0);
        }

        /// <summary>
        /// Only these three fields are set here; FormaPagamento, TotalValorPago and CasasDecimais
        /// keep their previous values.
        /// </summary>
        private void setUltimoCupom(int NrCupom, decimal ValorTotal, decimal ValorPago)
        {
            ultimoCupom.NrCupom = NrCupom;
            ultimoCupom.TotalCupom = ValorTotal;
            ultimoCupom.TotalPago = ValorPago;
        }

        /// <summary>
        /// Converts day-month-year text (DDMMAAAA) to a DateTime by reordering it into "AAAA/MM/DD"
        /// for ConvertValue.ToDateTime. Failures give the default DateTime.
        /// </summary>
        private DateTime getData(string xData)
        {
            try
            {
                DateTime retorno = new DateTime();

                string dia = getTexto(xData, 0, 2);
                string mes = getTexto(xData, 2, 2);
                string ano = getTexto(xData, 4, 4);
                // Short input gives empty parts through getTexto, so the text handed on can be
                // just "//".
                xData = ano + "/" + mes + "/" + dia;

                retorno = Draberix.Class.ConvertValue.ToDateTime(xData);

                return retorno;
            }
            catch
            {
                return new DateTime() ;
            }
        }

        /// <summary>
        /// Fills the summary from three reads in order: ECF number, last-Z-reduction data, then
        /// gross sales. It returns true only when all three succeed. A failure at any step leaves
        /// the fields set so far in Mapa and returns false.
        /// </summary>
        private bool preencheMapa(string Funcao, ref MapaResumo Mapa)
        {
            try
            {
                bool retorno = false;

                // The ECF number is the first 3 characters of this 8-character reply.
                string Temp = new string(' ', 8);

                if (ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Numero_ECF_Loja(ref Temp)))
                {
                    string ST1 = getTexto(Temp, 0, 3);
                    Mapa.NumECF = Draberix.Class.ConvertValue.ToInt(ST1);

                    // The buffer is replaced with 1168 characters so that the date field at offset
                    // 1159 (8 characters) fits.
                    Temp = new string(' ', 1168);
                    if (ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Dados_Ultima_RZ(ref Temp)))
                    {
                        // Counter fields are 6-digit decimal text at offsets 14, 20, 26 and 32.
                        // Amounts carry 2 implied decimals: 18 characters for the grand total,
                        // then 17 each for cancellations and discounts.
                        string ST2 = getTexto(Temp, 1159, 8);
                        Mapa.DataMovimento = getData(ST2);
                        string ST3 = getTexto(Temp, 14, 6);
                        Mapa.COOInicial = Draberix.Class.ConvertValue.ToInt(ST3);
                        string ST4 = getTexto(Temp, 20, 6);
                        Mapa.COOFinal = Draberix.Class.ConvertValue.ToInt(ST4);
                        string ST5 = getTexto(Temp, 26, 6);
                        Mapa.CRZ = Draberix.Class.ConvertValue.ToInt(ST5);
                        string ST7 = getTexto(Temp, 32, 6);
                        Mapa.CRO = Draberix.Class.ConvertValue.ToInt(ST7);
                        string ST8 = getTexto(Temp, 86, 18);
                        Mapa.GTFinal = getValor(ST8, 2);
                        string ST9 = getTexto(Temp, 104, 17);
                        Mapa.TotalCanc = getValor(ST9, 2);
                        string ST10 = getTexto(Temp, 155, 17);
                        Mapa.TotalDesc = getValor(ST10, 2);
                        // Each call rescans the tax table in the same buffer; a rate not found
                        // there stays 0.
                        Mapa.I = getAliquota(Temp, enmAliquota.I);
                        Mapa.N = getAliquota(Temp, enmAliquota.N);
                        Mapa.F = getAliquota(Temp, enmAliquota.F);
                        Mapa.TA = getAliquota(Temp, enmAliquota.TA);
                        Mapa.TB = getAliquota(Temp, enmAliquota.TB);
                        Mapa.TC = getAliquota(Temp, enmAliquota.TC);
                        Mapa.TD = getAliquota(Temp, enmAliquota.TD);
                        Mapa.TE = getAliquota(Temp, enmAliquota.TE);
                        Mapa.TF = getAliquota(Temp, enmAliquota.TF);
                        Mapa.TG = getAliquota(Temp, enmAliquota.TG);
                        Mapa.TH = getAliquota(Temp, enmAliquota.TH);
                        Mapa.TI = getAliquota(Temp, enmAliquota.TI);
                        Mapa.TJ = getAliquota(Temp, enmAliquota.TJ);
                        Mapa.TK = getAliquota(Temp, enmAliquota.TK);
                        Mapa.TL = getAliquota(Temp, enmAliquota.TL);
                        Mapa.TM = getAliquota(Temp, enmAliquota.TM);
                        Mapa.TN = getAliquota(Temp, enmAliquota.TN);
                        Mapa.TO = getAliquota(Temp, enmAliquota.TO);
                        Mapa.TP = getAliquota(Temp, enmAliquota.TP);
                        string ST16 = new string(' ', 16);
                        string ST17 = new string(' ', 16);
                        // Gross sales come from the second of the two 16-character outputs.
                        if (ReturnEpson(Funcao, InterfaceEpson.EPSON_Obter_Venda_Bruta(ref ST16, ref ST17)))
                        {
                            Mapa.TotalBruto = getValor(ST17, 2);
                            // For example, gross 1000.00 with discounts 20.00 and cancellations
                            // 30.00 gives a net of 950.00.
                            Mapa.TotalLiq = Mapa.TotalBruto - Mapa.TotalDesc - Mapa.TotalCanc;

                            retorno = true;
                        }
                        else
                        {
                            retorno = false;
                        }
                    }
                    else
                    {
                        // Only this branch logs its own text; a failed ECF-number read returns
                        // false with just ReturnEpson's log.
                        ExibeErro("Não existem dados da última RZ.");
                        retorno = false;
                    }
                }
                return retorno;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Finds one tax total in the last-Z-reduction buffer. Labels are 5-character slots from
        /// offset 257 and amounts are 17-character slots from offset 383, walked in step. A slot
        /// matches by exact label (I, N, F) or by counting labels that start with "T": the nth such
        /// label is the rate numbered n by getNumeroAliquota. For a "T" label the amount is
        /// multiplied by its percentage and truncated to cents.
        /// </summary>
        private decimal getAliquota(string xRetorno, enmAliquota aliquota)
        {
            try
            {
                decimal decRetorno = 0;

                int posPerc = 257;
                int posValor = 383;
                int nAliquota = getNumeroAliquota(aliquota);
                int cAliquota = 0;

                // These bounds stop both walks after 24 slots (labels 257 to 372, amounts 383 to
                // 774).
                while (posPerc <= 376 && posValor <= 790)
                {
                    string ST1 = getTexto(xRetorno, posPerc, 5).ToUpper();
                    // An empty label, from a buffer that is too short, makes Substring throw, and
                    // the catch returns 0.
                    bool isPerc = ST1.Substring(0, 1) == "T" ? true : false;
                    string ST2 = isPerc ? getTexto(xRetorno, posPerc + 1, 4) : "";
                    decimal percent = getValor(ST2, 2);
                        
                    // Only labels starting with "T" advance the count, so I, N or F slots between
                    // them do not shift the TA to TP numbering.
                    cAliquota += isPerc ? 1 : 0;

                    // For I, N and F nAliquota is 0; the cAliquota != 0 guard keeps them from
                    // matching by count, so only their label text can match.
                    if (ST1.Trim() == aliquota.ToString() || (cAliquota != 0 && cAliquota == nAliquota))
                    {
                        string ST3 = getTexto(xRetorno, posValor, 17);
                        decRetorno = getValor(ST3, 2);
                        // For example, an amount of 1000.00 under label "T1800" (percentage "1800"
                        // read as 18.00) gives 180.00 before truncation.
                        decRetorno = isPerc ? decRetorno * percent / 100 : decRetorno;
                        decRetorno = Truncar(decRetorno);
                        break;
                    }
                    posPerc = posPerc + 5;
                    posValor = posValor + 17;
                }

                return decRetorno;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Gives TA to TP their order number 1 to 16 for the counting match in getAliquota; I, N
        /// and F get 0.
        /// </summary>
        private int getNumeroAliquota(enmAliquota aliquota)
        {
            try
            {
                int retorno = 0;
                switch (aliquota)
                {
                    case enmAliquota.TA:
                        retorno = 1;
                        break;
                    case enmAliquota.TB:
                        retorno = 2;
                        break;
                    case enmAliquota.TC:
                        retorno = 3;
                        break;
                    case enmAliquota.TD:
                        retorno = 4;
                        break;
                    case enmAliquota.TE:
                        retorno = 5;
                        break;
                    case enmAliquota.TF:
                        retorno = 6;
                        break;
                    case enmAliquota.TG:
                        retorno = 7;
                        break;
                    case enmAliquota.TH:
                        retorno = 8;
                        break;
                    case enmAliquota.TI:
                        retorno = 9;
                        break;
                    case enmAliquota.TJ:
                        retorno = 10;
                        break;
                    case enmAliquota.TK:
                        retorno = 11;
                        break;
                    case enmAliquota.TL:
                        retorno = 12;
                        break;
                    case enmAliquota.TM:
                        retorno = 13;
                        break;
                    case enmAliquota.TN:
                        retorno = 14;
                        break;
                    case enmAliquota.TO:
                        retorno = 15;
                        break;
                    case enmAliquota.TP:
                        retorno = 16;
                        break;
                }
                return retorno;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Cuts to two decimals without rounding, toward zero: 12.349 becomes 12.34 and -12.349
        /// becomes -12.34.
        /// </summary>
        private decimal Truncar(decimal valor)
        {
            try
            {
                valor = valor * 100;
                valor = Math.Truncate(valor);
                valor = valor / 100;
                return valor;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Opens the serial port after checking that InterfaceEpson.dll exists in the current
        /// working directory. A missing file is logged, and false is returned without calling the
        /// library.
        /// </summary>
        public override bool DRABERIX_AbrirPorta(string porta)
        {
            try
            {
                bool retorno = false;
                // AVISO DE ECF AUSENTE - INICIO

                if (File.Exists(Directory.GetCurrentDirectory() + "\\InterfaceEpson.dll") == false)
                {
                    ExibeErro("Ausência da DLL do ECF");
                }
                else
                {
                    // AVISO DE ECF AUSENTE - FIM

                    string posicao = getTexto(porta, 3, 1);
                    // Only a four-character name gives a port number, taken from its fourth
                    // character, so "COM3" gives 3. Any other length, or a non-digit, passes 0.
                    int num = porta.Length == 4 ? Draberix.Class.ConvertValue.ToInt(posicao) : 0;

                    int baudRate = 0;

                    // BaudRate comes from DLL_IMP; 0 means unset and falls back to 9600.
                    if (BaudRate != 0)
                        baudRate = BaudRate;
                    else
                        baudRate = 9600;

                    retorno = ReturnEpson("DRABERIX_AbrirPorta", InterfaceEpson.EPSON_Serial_Abrir_Porta(baudRate, num));
                }

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_AbrirPorta");
                return false;
            }
        }

        /// <summary>
        /// The port argument is not used; the library closes whatever port it has open.
        /// </summary>
        public override bool DRABERIX_FecharPorta(string porta)
        {
            try
            {
                bool retorno = ReturnEpson("DRABERIX_FecharPorta", InterfaceEpson.EPSON_Serial_Fechar_Porta());

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_FecharPorta");
                return false;
            }
        }

        /// <summary>
        /// Answers one status question per call from a fresh printer read. Unlike the other cases,
        /// Cupom sets retorno to true even when the read fails, and then reports a closed receipt.
        /// A Status without a case returns false and leaves RetornoStatus unchanged.
        /// </summary>
        public override bool DRABERIX_LerStatus(_Status Status, ref _RetornoStatus RetornoStatus)
        {
            try
            {
                bool retorno = false;
                string Temp = "";
                switch (Status)
                {
                    case _Status.Cupom: //VERIFICA SE HÁ UM CUPOM ABERTO OU FECHADO
                    {
                        // existeCupomAberto makes its own receipt-state read and checks only for
                        // state 1.
                        bool aberto = existeCupomAberto("DRABERIX_LerStatus");
                        RetornoStatus = aberto ? _RetornoStatus.sttCupomAberto : _RetornoStatus.sttCupomFechado;
                        retorno = true;

                        break;
                    }
                    case _Status.RedZ: //VERIFICA SE HÁ MOVIMENTO
                    {
                        Temp = new string(' ', 67);
                        retorno = ReturnEpson("DRABERIX_LerStatus", InterfaceEpson.EPSON_Obter_Dados_Jornada(ref Temp));

                        // Offset 65 of the day-data buffer is the movement flag; only 1 counts as
                        // movement.
                        string st2 = getTexto(Temp, 65, 1); //Flag que informa se há movimento no dia aberto. 1=Sim; 2=Não.

                        bool Movimento = Draberix.Class.ConvertValue.ToInt(st2) == 1 ? true : false;

                        RetornoStatus = Movimento ? _RetornoStatus.sttMovimento : _RetornoStatus.sttSemMovimento;

                        break;
                    }
                    case _Status.Documento: //OBTÉM O TIPO DE DOCUMENTO E INDICA SE ESTÁ ABERTO OU FECHADO.
                    {
                        Temp = new string(' ', 57);
                        retorno = ReturnEpson("DRABERIX_LerStatus", InterfaceEpson.EPSON_Obter_Estado_Cupom(ref Temp));

                        string st4 = getTexto(Temp, 0, 2);
                        // Any open document (states 1, 2 and 4) is "open"; state 0 is "closed".
                        bool Fechado = Draberix.Class.ConvertValue.ToInt(st4) == 0 ? true : false;

                        RetornoStatus = Fechado ? _RetornoStatus.sttCupomFechado : _RetornoStatus.sttCupomAberto;
                        break;
                    }
                    case _Status.Gaveta: //VERIFICA SE A GAVETA ESTÁ ABERTA OU FECHADA
                    {
                        string Temp1 = new string(' ', 20);

                        retorno = ReturnEpson("DRABERIX_LerStatus", InterfaceEpson.EPSON_Obter_Estado_Impressora(ref Temp1));
                        // getEstadoGaveta returns true when the 4096 flag is set, and this maps
                        // that to sttGavetaClosed.
                        bool Fechada = getEstadoGaveta(Temp1);

                        RetornoStatus = Fechada ? _RetornoStatus.sttGavetaClosed : _RetornoStatus.sttGavetaOpened;
                        break;
                    }
                    case _Status.Papel:
                        {

                            string Temp1 = new string(' ', 20);

                            retorno = ReturnEpson("DRABERIX_LerStatus", InterfaceEpson.EPSON_Obter_Estado_Impressora(ref Temp1));
                            // True from getEstadoPapel means none of the low paper flags is set.
                            bool estadoPapel = getEstadoPapel(Temp1);

                            RetornoStatus = estadoPapel ? _RetornoStatus.sttCOMPapel : _RetornoStatus.sttSEMPapel;
                            break;
                        }
                }

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_LerStatus");
                return false;
            }
        }

        /// <summary>
        /// Returns true for every TipoValor, including types it does not handle, which leave Valor
        /// as passed. Failures of printer reads inside a case are only logged.
        /// </summary>
        public override bool DRABERIX_LerValor(_TipoValor TipoValor, ref decimal Valor)
        {
            try
            {
                bool retorno = true;

                switch (TipoValor)
                {
                    case _TipoValor.ultimoCupom: //Retorna o número do último Cupom Fiscal emitido, com 6 dígitos
                        {
                            // The cached number from AbrirCupom is preferred, and the UCF counter
                            // is read only while the cache is 0.
                            int cupom = ultimoCupom.NrCupom == 0 ? getContador("DRABERIX_LerValor", enmContador.UCF) : ultimoCupom.NrCupom;
                            Valor = Draberix.Class.ConvertValue.ToDecimal(cupom);

                            break;
                        }
                    case _TipoValor.SubTotal: //Retorna o subtotal do cupom (valor pago)
                        {
                            string st1 = new string(' ', 14);

                            ReturnEpson("DRABERIX_LerValor", InterfaceEpson.EPSON_Fiscal_Obter_SubTotal(ref st1));
                            // The subtotal arrives as 14 characters with 2 implied decimals; a
                            // failed read still goes through getValor.
                            Valor = getValor(st1, 2);

                            break;
                        }
                    case _TipoValor.TrocoCupom: //Retorna valor do troco nulo (não gerenciável pelo ECF)
                        {
                            // Change is computed locally from ultimoCupom and never below zero: a
                            // total of 37.50 with 50.00 paid gives 12.50, and an underpayment
                            // gives 0.
                            decimal vlrTroco = ultimoCupom.TotalPago - ultimoCupom.TotalCupom;
                            Valor = vlrTroco > 0 ? vlrTroco : 0;
                            break;
                        }
                }

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_LerValor");
                return false;
            }
        }

        /// <summary>
        /// Sends the drawer pulse; the result reflects only the command's return code.
        /// </summary>
        public override bool DRABERIX_AbrirGaveta()
        {
            try
            {
                bool retorno = false;

                retorno = ReturnEpson("DRABERIX_AbrirGaveta", InterfaceEpson.EPSON_Impressora_Abrir_Gaveta());

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_AbrirGaveta");
                return false;
            }
        }

        /// <summary>
        /// Delegates to DRABERIX_LerStatus with _Status.Papel, so paper is judged by
        /// getEstadoPapel's four low flags.
        /// </summary>
        public override bool DRABERIX_VerificaPapel(ref _RetornoStatus statusPapel)
        {
            try
            {
                bool retorno = true;

                retorno = DRABERIX_LerStatus(_Status.Papel, ref statusPapel); // 10/06/2014 - Veficação de Papel não retornava corretamente com a reativação do ECF

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_VerificaPapel");
                return false;
            }
        }

        /// <summary>
        /// Delegates with an empty address; the three-argument overload stores only the document
        /// and the name.
        /// </summary>
        public override bool DRABERIX_IdentificaConsumidor(string CNPJ_CPF, string RazaoSocial)
        {
            return DRABERIX_IdentificaConsumidor(CNPJ_CPF, RazaoSocial, "");
        }

        /// <summary>
        /// Opens a fiscal receipt only after abreJornada confirms or opens the fiscal day. The
        /// consumer data come from Consumidor, as stored by IdentificaConsumidor. On success, the
        /// COO counter is read as the receipt number, returned by ref and cached with zeroed totals
        /// in ultimoCupom.
        /// </summary>
        public override bool DRABERIX_AbrirCupom(ref int NrCupom)
        {
            try
            {
                bool retorno = false;

                if (abreJornada("DRABERIX_AbrirCupom"))
                {
                    if (ReturnEpson("DRABERIX_AbrirCupom", InterfaceEpson.EPSON_Fiscal_Abrir_Cupom(Consumidor.Cpf_Cnpj, Consumidor.Nome, "", "", 2)))
                    {
                        // A failed counter read still returns true here, with the number given by
                        // ConvertValue.ToInt for an empty field.
                        NrCupom = getContador("DRABERIX_AbrirCupom", enmContador.COO);
                        setUltimoCupom(NrCupom);
                        retorno = true;
                    }
                }
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_AbrirCupom");
                return false;
            }
        }

        /// <summary>
        /// Sends one sale line. Quantity and unit price are scaled by the configured decimal counts
        /// (Cfg.NrCasasQtde and Cfg.NrCasasVlrUnit) and cut to 7 and 8 characters. Code,
        /// description and tax label are passed as received.
        /// </summary>
        public override bool DRABERIX_VenderItem(string Codigo, string Descricao, string Aliquota, decimal Qtde, string Unidade, decimal VlrUntario, decimal VlrDesconto)
        {
            try
            {
                bool resultado = false;

                // For example, a quantity of 1.5 with 3 configured decimals becomes "1500", and
                // the printer is told that 3 decimals are implied.
                string quantidade = getValor(Qtde, IT_ABS.Cfg.NrCasasQtde);
                string valorUnitario = getValor(VlrUntario, IT_ABS.Cfg.NrCasasVlrUnit);

                string cd = setTamanho(Codigo, 14);
                string ds = setTamanho(Descricao, 29);
                // setTamanho keeps the leftmost characters, so a value with more digits than the
                // width loses its last digits rather than being refused.
                quantidade = setTamanho(quantidade, 7);
                string un = setTamanho(Aliquota, 2);
                valorUnitario = setTamanho(valorUnitario, 8);

                resultado = ReturnEpson("DRABERIX_VenderItem", InterfaceEpson.EPSON_Fiscal_Vender_Item(Codigo, Descricao, quantidade, Cfg.NrCasasQtde, Unidade, valorUnitario, Cfg.NrCasasVlrUnit, Aliquota, 2));

                return resultado;
            }
            catch
            {
                ExibeErro("DRABERIX_VenderItem");
                return false;
            }
        }

        /// <summary>
        /// Item 0 cancels the last item sold; any other number is sent as text cut to 3 characters,
        /// so 12 is sent as "12".
        /// </summary>
        public override bool DRABERIX_CancelarItem(int NrItem)
        {
            try
            {
                bool resultado = false;
                if (NrItem == 0)
                {
                    resultado = ReturnEpson("DRABERIX_CancelarItem", InterfaceEpson.EPSON_Fiscal_Cancelar_Ultimo_Item());
                }
                else
                {
                    // setTamanho keeps the first three characters, so 1234 would be sent as "123".
                    string ns = setTamanho(NrItem.ToString(), 3);
                    resultado = ReturnEpson("DRABERIX_CancelarItem", InterfaceEpson.EPSON_Fiscal_Cancelar_Item(ns));
                }
                return resultado;
            }
            catch
            {
                ExibeErro("DRABERIX_CancelarItem");
                return false;
            }
        }

        /// <summary>
        /// Cancels the current receipt with EPSON_Fiscal_Cancelar_Cupom; DRABERIX_CancelarCupom
        /// uses the EX variant instead.
        /// </summary>
        public override bool DRABERIX_FechamentoEspecial()
        {
            try
            {
                bool resultado = false;
                resultado = ReturnEpson("DRABERIX_FechamentoEspecial", InterfaceEpson.EPSON_Fiscal_Cancelar_Cupom());

                return resultado;
            }
            catch
            {
                ExibeErro("DRABERIX_FechamentoEspecial");
                return false;
            }
        }

        /// <summary>
        /// Applies a subtotal discount or surcharge in value form. Zero sends nothing and returns
        /// true. A negative VlrAdicional is a discount, for example -2.50 sent as "250", and a
        /// positive one is a surcharge.
        /// </summary>
        public override bool DRABERIX_TotalizarCupom(decimal VlrCompra, decimal VlrAdicional)
        {
            try
            {
                bool resultado = true;

                // The sign picks discount or surcharge, so only the magnitude is formatted.
                bool ehDesconto = VlrAdicional < 0 ? true : false;
                string vlrAdc = getValor(Math.Abs(VlrAdicional), 2);
                vlrAdc = setTamanho(vlrAdc, 11);

                if (VlrAdicional != 0)
                {
                    resultado = ReturnEpson("DRABERIX_TotalizarCupom", InterfaceEpson.EPSON_Fiscal_Desconto_Acrescimo_Subtotal(vlrAdc, 2, ehDesconto, false));
                }
                return resultado;
            }
            catch
            {
                ExibeErro("DRABERIX_TotalizarCupom");
                return false;
            }
        }

        public override bool DRABERIX_PagandoCupom(decimal VlrPago, int FormaPGTO)
        {
            try
            {
                bool resultado = false;

                // The receipt total is captured before the payment is sent; the change uses the sum
                // of the payments the printer accepted, the slip data reflect this payment.
                decimal vlrTotal = getValorTotal("DRABERIX_PagandoCupom");
                setUltimoCupom(ultimoCupom.NrCupom, vlrTotal, ultimoCupom.TotalPago);

                // The payment goes as 2-implied-decimal text of at most 13 characters; 50.00
                // becomes "5000".
                string vlrPgto = getValor(VlrPago, 2);
                vlrPgto = setTamanho(vlrPgto, 13);

                // The form name comes from getFormaPagamento; all its names fit in 14 characters.
                string formaPgto = setTamanho(getFormaPagamento(FormaPGTO), 14);
                // The payment form, the value and the 2 decimal places are kept for
                // DRABERIX_EmitirDocVinculado, which reuses them to open the linked slip.
                ultimoCupom.FormaPagamento = formaPgto;
                ultimoCupom.CasasDecimais = 2;
                ultimoCupom.TotalValorPago = vlrPgto;

                resultado = ReturnEpson("DRABERIX_PagandoCupom", InterfaceEpson.EPSON_Fiscal_Pagamento(formaPgto, vlrPgto, 2, "", ""));
                // A rejected payment leaves TotalPago unchanged, yet FormaPagamento and
                // TotalValorPago above already hold this attempt.
                if (resultado)
                {
                    ultimoCupom.TotalPago += VlrPago;
                }

                return resultado;
            }
            catch
            {
                ExibeErro("DRABERIX_PagandoCupom");
                return false;
            }
        }

        /// <summary>
        /// Prints the trailer and closes the receipt. The trailer is DLL_IMP's DRABERIX_getInfoSup
        /// text followed by the non-blank promotional lines, cut to 448 characters. The close
        /// command is sent even if the message print fails, and the result is true only if both
        /// succeed.
        /// </summary>
        public override bool DRABERIX_FecharCupom(List<string> MensagemPromocional)
        {
            try
            {
                bool retorno = false;

                string mensagem = "";
                mensagem += base.DRABERIX_getInfoSup();
                mensagem += getTexto(MensagemPromocional);
                mensagem = setTamanho(mensagem, 448);
                // 27/05/2014 - Cosnt.Epson.NumMaxLines * Cosnt.Espson.PosPerL
                retorno = ReturnEpson("DRABERIX_FecharCupom", InterfaceEpson.EPSON_Fiscal_Imprimir_MensagemEX(mensagem));
                // A non-short-circuit & is used, so the second ReturnEpson call always runs.
                retorno = retorno & ReturnEpson("DRABERIX_FecharCupom", InterfaceEpson.EPSON_Fiscal_Fechar_Cupom(true, false));

                // Consumer data are cleared whatever the outcome, so each receipt needs its own
                // IdentificaConsumidor call.
                Consumidor.Cpf_Cnpj = "";
                Consumidor.Nome = "";
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_FecharCupom");
                return false;
            }
        }

        /// <summary>
        /// Cancels through EPSON_Fiscal_Cancelar_CupomEX; its success depends only on that call's
        /// return code.
        /// </summary>
        public override bool DRABERIX_CancelarCupom()
        {
            try
            {
                bool retorno = false;

                retorno = ReturnEpson("DRABERIX_CancelarCupom", InterfaceEpson.EPSON_Fiscal_Cancelar_CupomEX());
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_CancelarCupom");
                return false;
            }
        }

        /// <summary>
        /// Delegates with a single installment.
        /// </summary>
        public override bool DRABERIX_EmitirDocVinculado(List<string> Linhas, int NrCupom)
        {
            return DRABERIX_EmitirDocVinculado(Linhas, NrCupom, 1);
        }

        /// <summary>
        /// Prints a linked credit/debit slip (CCD). It opens the slip with the payment form, value
        /// and decimals stored by the last DRABERIX_PagandoCupom, prints the non-blank lines and
        /// closes it. The call order therefore has to be payment first, then the slip. If the open
        /// fails, nothing is printed and false is returned.
        /// </summary>
        public override bool DRABERIX_EmitirDocVinculado(List<string> Linhas, int NrCupom, int NrParcelas)
        {
            try
            {
                bool retorno = false;
                // Zero or negative counts become 1, so the printer always gets a count of at least
                // "1".
                NrParcelas = NrParcelas > 0 ? NrParcelas : 1;

                if (ReturnEpson("EPSON_NaoFiscal_Abrir_CCD", InterfaceEpson.EPSON_NaoFiscal_Abrir_CCD(ultimoCupom.FormaPagamento, ultimoCupom.TotalValorPago,
                    ultimoCupom.CasasDecimais, NrParcelas.ToString())))
                {
                    string textos = getTexto(Linhas);
                    // The close is attempted even when printing fails; the result is true only if
                    // both succeed.
                    retorno = ReturnEpson("DRABERIX_EmitirDocVinculado", InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(textos));
                    retorno = retorno & ReturnEpson("EPSON_NaoFiscal_Fechar_CCD", InterfaceEpson.EPSON_NaoFiscal_Fechar_CCD(true));
                }
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_EmitirDocVinculado");
                return false;
            }
        }

        /// <summary>
        /// Reads the last Z reduction into the private summary with preencheMapa, then copies every
        /// field into the serializer object. MP is left untouched when the read fails.
        /// </summary>
        public override bool DRABERIX_MapaResumo(ref ClsSerializar.MapaResumo MP)
        {
            try
            {
                bool retorno = false;

                // A new struct starts every field at zero, so fields preencheMapa does not set are
                // sent as 0.
                MapaResumo Epson = new MapaResumo();
                retorno = preencheMapa("DRABERIX_MapaResumo", ref Epson);

                if (retorno)
                {
                    // 08/12/2017 - Passou a enviar o número da LMFC e LMFS.
                    retorno = MP.PreencheMapaResumo(Epson.DataMovimento, Epson.NumECF, Epson.CRZ, Epson.CRO, Epson.COOInicial, Epson.COOFinal, Epson.COOCanc, Epson.GTInicial, Epson.GTFinal,
                                                    Epson.TotalBruto, Epson.TotalCanc, Epson.TotalDesc, Epson.TotalLiq, Epson.I, Epson.N, Epson.F, Epson.TA, Epson.TB, Epson.TC,
                                                    Epson.TD, Epson.TE, Epson.TF, Epson.TG, Epson.TH, Epson.TI, Epson.TJ, Epson.TK, Epson.TL, Epson.TM, Epson.TN, Epson.TO, Epson.TP,
                                                    0, 0, 0, 0, 0);
                }

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_MapaResumo");
                return false;
            }
        }

        /// <summary>
        /// Prints free text as management report number "1": open, print the joined non-blank
        /// lines, close. Print and close are skipped if the open fails; the close still runs when
        /// printing fails.
        /// </summary>
        public override bool DRABERIX_EmitirRelatGerencial(List<string> Linhas)
        {
            try
            {
                bool retorno = false;
                retorno = ReturnEpson("DRABERIX_EmitirRelatGerencial", InterfaceEpson.EPSON_NaoFiscal_Abrir_Relatorio_Gerencial("1"));

                if (retorno)
                {
                    string Texto = getTexto(Linhas);
                    retorno = retorno & ReturnEpson("DRABERIX_EmitirRelatGerencial", InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(Texto));
                    retorno = retorno & ReturnEpson("DRABERIX_EmitirRelatGerencial", InterfaceEpson.EPSON_NaoFiscal_Fechar_Relatorio_Gerencial(true));
                }
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_EmitirRelatGerencial");
                return false;
            }
        }

        /// <summary>
        /// Registers a cash supply (fundo de troco) after ensuring the fiscal day is open. The
        /// value is sent as 2-implied-decimal text of at most 11 characters; 100.00 becomes
        /// "10000".
        /// </summary>
        public override bool DRABERIX_Suprimento(decimal Valor)
        {
            try
            {
                bool retorno = false;

                // The fiscal day has to be open before a cash movement. The "DRABERIX_AbrirCupom"
                // label is only used for error messages.
                if (abreJornada("DRABERIX_AbrirCupom"))
                {
                    string vlr = getValor(Valor, 2);
                    vlr = setTamanho(vlr, 11);
                    retorno = ReturnEpson("DRABERIX_Suprimento", InterfaceEpson.EPSON_NaoFiscal_Fundo_Troco(vlr, 2));
                }

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_Suprimento");
                return false;
            }
        }

        /// <summary>
        /// Registers a cash withdrawal (sangria) in the same way as DRABERIX_Suprimento, with the
        /// same day check and formatting; it also passes the "DRABERIX_AbrirCupom" label to
        /// abreJornada.
        /// </summary>
        public override bool DRABERIX_Sangria(decimal Valor)
        {
            try
            {
                bool retorno = false;
                if (abreJornada("DRABERIX_AbrirCupom"))
                {
                    string vlr = getValor(Valor, 2);
                    vlr = setTamanho(vlr, 11);
                    retorno = ReturnEpson("DRABERIX_Sangria", InterfaceEpson.EPSON_NaoFiscal_Sangria(vlr, 2));
                }

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_Sangria");
                return false;
            }
        }

        /// <summary>
        /// Issues an X reading; unlike receipts and cash movements, no day check runs first.
        /// </summary>
        public override bool DRABERIX_LeituraX()
        {
            try
            {
                bool retorno = false;
                retorno = ReturnEpson("DRABERIX_LeituraX", InterfaceEpson.EPSON_RelatorioFiscal_LeituraX());

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_LeituraX");
                return false;
            }
        }

        /// <summary>
        /// Prints a credit voucher as a management report numbered "1": a fixed five-line frame
        /// with the value, printed and closed only if the report opened.
        /// </summary>
        public override bool DRABERIX_ContraVale(decimal Valor)
        {
            try
            {
                bool retorno = false;

                retorno = ReturnEpson("DRABERIX_ContraVale", InterfaceEpson.EPSON_NaoFiscal_Abrir_Relatorio_Gerencial("1"));

                if (retorno)
                {

                    // ToString("0.00") uses the current culture's decimal separator, so 12.5 may
                    // print as "12.50" or "12,50". Unlike the other amounts, this is printed text,
                    // not implied-decimal digits.
                    string money = Valor.ToString("0.00");
                    money = setTamanho(money, 13);

                    // The frame lines are 40 characters wide; the value line is 10 characters plus
                    // up to 13 of value.
                    List<string> Linhas = new List<string>();
                    Linhas.Add("----------------------------------------");//40
                    Linhas.Add("             CONTRA VALE                ");//40
                    Linhas.Add("----------------------------------------");//40
                    Linhas.Add("VALOR: R$ " + money);//40
                    Linhas.Add("----------------------------------------");//40

                    string Texto = getTexto(Linhas);

                    retorno = retorno & ReturnEpson("DRABERIX_ContraVale", InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(Texto));
                    retorno = retorno & ReturnEpson("DRABERIX_ContraVale", InterfaceEpson.EPSON_NaoFiscal_Fechar_Relatorio_Gerencial(true));
                }
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_ContraVale");
                return false;
            }
        }

        /// <summary>
        /// Does nothing on this printer and always reports success.
        /// </summary>
        public override bool DRABERIX_Nfp(DateTime DtMovto)
        {
            try
            {
                return true;
            }
            catch
            {
                ExibeErro("DRABERIX_Nfp");
                return false;
            }
        }

        /// <summary>
        /// Runs the Z reduction and, on success, fills MP from the new last-Z-reduction data. The
        /// returned value reflects only the reduction; the outcome of DRABERIX_MapaResumo does not
        /// change it.
        /// </summary>
        public override bool DRABERIX_ReducaoZ(DateTime DataHora, ref ClsSerializar.MapaResumo MP)
        {
            try
            {
                bool retorno = false;

                int meio = 9;

                // The value 9 is passed to EPSON_RelatorioFiscal_RZEx as is.
                retorno = ReturnEpson("DRABERIX_ReducaoZ", InterfaceEpson.EPSON_RelatorioFiscal_RZEx(meio));

                if (retorno)
                {
                    // This call reads the data of the reduction just completed, since preencheMapa
                    // queries the last Z reduction.
                    DRABERIX_MapaResumo(ref MP);
                }
                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_ReducaoZ");
                return false;
            }
        }

        /// <summary>
        /// Passes the text unchanged to the authentication print; the result is that call's return
        /// code.
        /// </summary>
        public override bool DRABERIX_AutenticarDocumento(string TextoAutenticacao)
        {
            try
            {
                bool retorno = false;

                retorno = ReturnEpson("DRABERIX_AutenticarDocumento", InterfaceEpson.EPSON_Autenticar_Imprimir(TextoAutenticacao));

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_AutenticarDocumento");
                return false;
            }
        }

        /// <summary>
        /// Prints a cheque. The amount text is converted to decimal and sent as 2-implied-decimal
        /// digits of at most 11 characters, and the cheque date is today. Bank number, payee, city
        /// and message are passed as received.
        /// </summary>
        public override bool DRABERIX_ImpressaoDeCheque(string NumeroBanco, string Valor, string Favorecido, string Cidade, string Mensagem)
        {
            try
            {
                bool retorno = false;

                // An amount text that ConvertValue.ToDecimal cannot read gives whatever that
                // method returns, and the scaling continues from there.
                decimal vlr = Draberix.Class.ConvertValue.ToDecimal(Valor);
                string valor = getValor(vlr, 2);
                valor = setTamanho(valor, 11);

                DateTime agora = DateTime.Now;
                // The date uses the ddMMyyyy pattern, 8 digits without separators.
                string data = agora.ToString("ddMMyyyy");

                retorno = ReturnEpson("DRABERIX_ImpressaoDeCheque", InterfaceEpson.EPSON_Cheque_Imprimir(NumeroBanco, valor, 2, Favorecido, Cidade, data, Mensagem));

                return retorno;
            }
            catch
            {
                ExibeErro("DRABERIX_ImpressaoDeCheque");
                return false;
            }
        }

        /// <summary>
        /// This driver has no non-fiscal totalizers to list, so callers get an empty list.
        /// </summary>
        public override List<string> DRABERIX_GetTotalizadoresNaoFiscais()
        {
            return new List<string>();
        }

        /// <summary>
        /// Returns success without contacting the printer.
        /// </summary>
        public override bool DRABERIX_EmitirRecebimentoNaoFiscal(string indiceTotalizador, decimal valorRecebimento, string formaPagto)
        {
            return true;
        }

        /// <summary>
        /// Same as the other overload: returns true with no printer call.
        /// </summary>
        public override bool DRABERIX_EmitirRecebimentoNaoFiscal(string indiceTotalizador, decimal valorRecebimento, int idFormaPagamento)
        {
            return true;
        }

        /// <summary>
        /// Stores the consumer's document and name in Consumidor for the next DRABERIX_AbrirCupom;
        /// the address is not kept.
        /// </summary>
        public override bool DRABERIX_IdentificaConsumidor(string CNPJ_CPF, string RazaoSocial, string Endereco)
        {
            try
            {
                Consumidor.Cpf_Cnpj = CNPJ_CPF;
                Consumidor.Nome = RazaoSocial;
                return true;
            }
            catch
            {
                ExibeErro("DRABERIX_IdentificaConsumidor");
                return false;
            }
        }

        #endregion

    }
}
