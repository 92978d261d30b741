using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace IT_EPFBII
{
    /// <summary>
    /// This class only binds exports of the native InterfaceEpson.dll. Nothing here keeps state,
    /// opens the port on its own, checks a result or throws on a failed status, so every rule below
    /// is the caller's to keep.
    /// </summary>
    public class InterfaceEpson
    {
        /*==================================================================
        Rotina: EPSON_Serial_Abrir_Porta
        Função: Realiza a abertura da porta serial
        Parâmetros de Entrada: VELOCIDADE, indica a velocidade da porta serial (padrão 115200)
                               PORTA, indica o número da porta que deverá ser aberta (0 - desativado, 1 - COM1,2 - COM2)...
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Serial_Abrir_Porta")]
        public static extern int EPSON_Serial_Abrir_Porta(int Velocidade, int Porta);
        /*==================================================================
        Rotina: EPSON_Serial_Fechar_Porta
        Função: Realiza o fechamento da porta serial
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Serial_Fechar_Porta")]
        public static extern int EPSON_Serial_Fechar_Porta();
        /*==================================================================
        Rotina: EPSON_Fiscal_Abrir_Cupom
        Função: Monta o cabeçalho do cupom fiscal
        Parâmetros de Entrada: CNPJ, número de CNPJ do consumidor (Ver tamanho máximo na documentação).
                               RAZAOSOCIAL, nome do cliente (Ver tamanho máximo na documentação).
                               ENDERECO1, primeira linha de endereço do cliente (Ver tamanho máximo na documentação).
                               ENDERECO2, segunda linha de endereço do cliente (Ver tamanho máximo na documentação).
                               POSICAO, indica se o nome do cliente está abaixo do CPF (1) ou aparece como parâmetro(0).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Abrir_Cupom")]
        public static extern int EPSON_Fiscal_Abrir_Cupom(string CNPJ, string RazaoSocial, string Endereco1, string Endereco2, int Posicao);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Abrir_CCD
        Função: Monta o cabeçalho do cupom não fiscal do CCD
        Parâmetros de Entrada: FORMAPAGAMENTO, descrição da forma de pagamento - Não pode possuir espaços (Ver tamanho máximo na documentação).
                               VALOR, valor final de pagamento (Ver tamanho máximo na documentação).
                               CASASDECIMAIS, casas decimais do valor passado.
                               NUMEROPARCELAS, numero de parcelas.                                                
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Abrir_CCD")]
        public static extern int EPSON_NaoFiscal_Abrir_CCD(string Forma_Pagamento, string Valor_Pagamento, int Casas_Decimais, string Numero_Parcelas);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Fechar_CCD
        Função: Finaliza o cupom não fiscal e o corta
        Parâmetros de Entrada: CORTAPAPEL, para cortar o papel (true), para não cortar o papel (false).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Fechar_CCD")]
        public static extern int EPSON_NaoFiscal_Fechar_CCD(Boolean Corta_Papel);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Cancelar_CCD
        Função: Cancela o cupom não fiscal do CCD
        Parâmetros de Entrada: FORMAPAGAMENTO, descrição da forma de pagamento - Não pode possuir espaços (Ver tamanho máximo na documentação).
                               VALOR, valor final de pagamento (Ver tamanho máximo na documentação).
                               CASASDECIMAIS, casas decimais do valor passado.
                               NUMEROPARCELAS, número de parcelas.
                               COO, número do documento.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Cancelar_CCD")]
        public static extern int EPSON_NaoFiscal_Cancelar_CCD(string Forma_Pagamento, string Valor_Pagamento, int Casas_Decimais, string Numero_Parcelas, string COO);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Nova_Parcela_CCD
        Função: Imprime uma nova cópia da mesma parcela do CCD, pode ser utilizado para imprimir apenas uma parcela ou ate uma nova via de todas as parcelas do CCD.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Nova_Parcela_CCD")]
        public static extern int EPSON_NaoFiscal_Nova_Parcela_CCD();
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Nova_Via_CCD
        Função: Imprime uma nova via do CCD
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Nova_Via_CCD")]
        public static extern int EPSON_NaoFiscal_Nova_Via_CCD();
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Reimprimir_CCD
        Função: Reimprime o último CCD emitido.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Reimprimir_CCD")]
        public static extern int EPSON_NaoFiscal_Reimprimir_CCD();
        /*==================================================================
        Rotina: EPSON_Fiscal_Vender_Item
        Função: Vende um item no cupom fiscal
        Parâmetros de Entrada: CODIGO, código do produto (Ver tamanho máximo na documentação).
                               DESCRICAO, descrição do produto (Ver tamanho máximo na documentação).
                               QUANTIDADE, quantidade do produto (Ver tamanho máximo na documentação).                                                                 
                               DECQUANTIDADE, casas decimais de quantidade.                                                                 
                               UNIDADE, unidade do produto (Ver tamanho máximo na documentação).                                              
                               PRECOUNITARIO, preço unitário do produto (Ver tamanho máximo na documentação).                                   
                               DECPRECOUNITARIO, casas decimais de preço unitário.
                               ALIQUOTAS, caso esteja passando a Aliquota por índice, ele deverá vir no primeiro item (0), esse índice poderá ser usado para imposto federal ou estadual.
                               LINHAS, quantidade de linhas que a descrição do produto irá ocupar na impressora.                              
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Vender_Item")]
        public static extern int EPSON_Fiscal_Vender_Item(string Codigo, string Descricao, string Quantidade, int decQuantidade, string Unidade, string PrecoUnitario, int decPrecoUnitario, string Aliquotas, int Linhas);
        /*==================================================================
        Rotina: EPSON_Fiscal_Cancelar_Item
        Função: Cancela um item da venda no cupom fiscal
        Parâmetros de Entrada: NUMERO, número do item que deverá ser cancelado (Ver tamanho máximo na documentação).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Cancelar_Item")]
        public static extern int EPSON_Fiscal_Cancelar_Item(string NumeroItem);
        /*==================================================================
        Rotina: EPSON_Fiscal_Cancelar_Ultimo_Item
        Função: Cancela o último item vendido no cupom fiscal
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Cancelar_Ultimo_Item")]
        public static extern int EPSON_Fiscal_Cancelar_Ultimo_Item();
        /*==================================================================
        Rotina: EPSON_Fiscal_Cancelar_Cupom
        Função: Cancela todo o cupom fiscal nas ECF MALTA e RIO
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Cancelar_Cupom")]
        public static extern int EPSON_Fiscal_Cancelar_Cupom();
        /*==================================================================
        Rotina: EPSON_Fiscal_Cancelar_CupomEX
        Função: Cancela todo o cupom fiscal nas ECF MALTA, RIO e FORLINE       
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Cancelar_CupomEX")]
        public static extern int EPSON_Fiscal_Cancelar_CupomEX();
        /*==================================================================
        Rotina: EPSON_Fiscal_Obter_SubTotal
        Função: Retorna o subtotal da passado na venda.       
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Obter_SubTotal")]
        public static extern int EPSON_Fiscal_Obter_SubTotal([MarshalAs(UnmanagedType.VBByRefStr)]ref String SubTotal);
        /*==================================================================
        Rotina: EPSON_Fiscal_Desconto_Acrescimo_Subtotal
        Função: Aplica desconto ou acréscimo sobre o subtotal da venda.
        Parâmetros de Entrada: VALOR, valor de desconto ou valor de acréscimo (Ver tamanho máximo na documentação).
                               DECVALOR, casas decimais do valor.
                               DESCONTO, define como desconto (true) ou acréscimo (false).
                               PORCENTAGEM, define como porcentagem (true) ou como valor (false).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Desconto_Acrescimo_Subtotal")]
        public static extern int EPSON_Fiscal_Desconto_Acrescimo_Subtotal(string Valor, int decValor, Boolean Desconto, Boolean Porcentagem);
        /*==================================================================
        Rotina: EPSON_Fiscal_Pagamento
        Função: Obtem um pagamento para o cupom fiscal.
        Parâmetros de Entrada: PAGAMENTO, forma de pagamento - Não pode possuir espaços (Ver tamanho máximo na documentação).
                               VALOR, valor final de pagamento (Ver tamanho máximo na documentação).
                               DECVALOR, casas decimais do valor passado.                               
                               DESCRICAO1, primeira linha de descrição do pagamento realizado (Ver tamanho máximo na documentação).
                               DESCRICAO2, segunda linha de descrição do pagamento realizado (Ver tamanho máximo na documentação).                               
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Pagamento")]
        public static extern int EPSON_Fiscal_Pagamento(string Pagamento, string Valor, int decValor, string Descricao1, string Descricao2);
        /*==================================================================
        Rotina: EPSON_Fiscal_Fechar_Cupom
        Função: Realiza o fechamento e corte do cupom fiscal
        Parâmetros de Entrada: CortaPapel, para cortar o papel (true), para não cortar o papel (false).
                               CupomAdicional, parâmetro indispensável somente para o Pará. O Parâmetro recebe valores booleanos (verdadeiro/falso, true/false). 
                                               Quando Verdadeiro (true), habilita a impressão do campo adicional TEF, 'Cupom Adicional', no final das imagens do cupom fiscal.                         
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Fechar_Cupom")]
        public static extern int EPSON_Fiscal_Fechar_Cupom(Boolean CortaPapel, Boolean CupomAdicional);
        /*==================================================================
        Rotina: EPSON_Fiscal_Imprimir_MensagemEX
        Função: Imprime uma mensagem promocional no cupom fiscal
        Parâmetros de Entrada: MENSAGEM, texto de uma linha da mensagem promocional (Ver tamanho máximo na documentação).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Fiscal_Imprimir_MensagemEX")]
        public static extern int EPSON_Fiscal_Imprimir_MensagemEX(string Mensagem);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Abrir_Comprovante
        Função: Monta o cabeçalho do cupom não fiscal
        Parâmetros de Entrada: CNPJ, número de CNPJ do consumidor (Ver tamanho máximo na documentação).
                               RAZAOSOCIAL, nome do cliente (Ver tamanho máximo na documentação).
                               ENDERECO1, primeira linha de endereço do cliente (Ver tamanho máximo na documentação).
                               ENDERECO2, segunda linha de endereço do cliente (Ver tamanho máximo na documentação).
                               POSICAO, indica se o nome do cliente está abaixo do CPF (1) ou aparece como parâmetro(0).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Abrir_Comprovante")]
        public static extern int EPSON_NaoFiscal_Abrir_Comprovante(string CNPJ, string RazaoSocial, string Endereco1, string Endereco2, int Posicao);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Pagamento
        Função: Registra um pagamento no cupom não fiscal
        Parâmetros de Entrada: NumeroPagamento, número da forma de pagamento pré-configurada na impressora (Ver tamanho máximo na documentação).
                               VALOR, valor final de pagamento (Ver tamanho máximo na documentação).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Pagamento")]
        public static extern int EPSON_NaoFiscal_Pagamento(string NumeroPagamento, string Valor, int decValor, string Descricao1, string Descricao2);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Vender_Item
        Função: Vende um item no cupom
        Parâmetros de Entrada: NUMERO, número do produto / totalizador não fiscal (Ver tamanho máximo na documentação).
                               Valor, valor para o item que deverá ser vendido no cupom (Ver tamanho máximo na documentação).
                               decValor, casas decimais do valor passado.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Vender_Item")]
        public static extern int EPSON_NaoFiscal_Vender_Item(string Numero, string Valor, int decValor);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Fechar_Comprovante
        Função: Finaliza o cupom
        Parâmetros de Entrada: CortaPapel, para cortar o papel (true), para não cortar o papel (false).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Fechar_Comprovante")]
        public static extern int EPSON_NaoFiscal_Fechar_Comprovante(Boolean CortaPapel);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Abrir_Relatorio_Gerencial
        Função: Abre o modo não fiscal da impressora.
        Parâmetros de Entrada: NumeroRelatorio, número do Relatório não fiscal cadastrado na impressora (Ver tamanho máximo na documentação).                               
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Abrir_Relatorio_Gerencial")]
        public static extern int EPSON_NaoFiscal_Abrir_Relatorio_Gerencial(string NumeroRelatorio);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Imprimir_LinhaEX
        Função: Imprime uma linha no relatório não fiscal da impressora
        Parâmetros de Entrada: Texto, texto referente a linha que será impressa (Ver tamanho máximo na documentação).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Imprimir_LinhaEX")]
        public static extern int EPSON_NaoFiscal_Imprimir_LinhaEX(string Texto);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Fechar_Relatorio_Gerencial
        Função: Fecha o relatório não fiscal
        Parâmetros de Entrada: CortaPapel, para cortar o papel (true), para não cortar o papel (false).
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Fechar_Relatorio_Gerencial")]
        public static extern int EPSON_NaoFiscal_Fechar_Relatorio_Gerencial(Boolean CortaPapel);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Sangria
        Função: Realiza uma sangria
        Parâmetros de Entrada: VALOR, valor da sangria (Ver tamanho máximo na documentação).
                               DECVALOR, casas decimais do valor.                                
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Sangria")]
        public static extern int EPSON_NaoFiscal_Sangria(string Valor, int decValor);
        /*==================================================================
        Rotina: EPSON_NaoFiscal_Fundo_Troco
        Função: Realiza um suprimento de fundo de troco
        Parâmetros de Entrada: Valor, valor do fundo de troco (Ver tamanho máximo na documentação).
                               decValor, casas decimais do valor.                                
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_NaoFiscal_Fundo_Troco")]
        public static extern int EPSON_NaoFiscal_Fundo_Troco(string Valor, int decValor);
        /*==================================================================
        Rotina: EPSON_RelatorioFiscal_LeituraX
        Função: Imprime uma leitura X diária
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_RelatorioFiscal_LeituraX")]
        public static extern int EPSON_RelatorioFiscal_LeituraX();
        /*==================================================================
        Rotina: EPSON_RelatorioFiscal_RZEx
        Função: Imprime a redução Z (fechamento do dia).
        Parâmetros de Entrada: HorarioVerao, indica se a loja adota horário de verão. 0- Não, 1-Sim.               
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_RelatorioFiscal_RZEx")]
        public static extern int EPSON_RelatorioFiscal_RZEx(int HorarioVerao);
        /*==================================================================
        Rotina: EPSON_RelatorioFiscal_Abrir_Dia
        Função: Imprime o recibo da abertura do dia
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_RelatorioFiscal_Abrir_Dia")]
        public static extern int EPSON_RelatorioFiscal_Abrir_Dia();
        /*==================================================================
        Rotina: EPSON_Obter_Estado_Impressora
        Função: Obtém o estado da impressora
        Parâmetros de Entrada: ERRO, byte que representará os casos de Erro da funções.                                
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Estado_Impressora")]
        public static extern int EPSON_Obter_Estado_Impressora([MarshalAs(UnmanagedType.VBByRefStr)]ref String Erro);
        /*==================================================================
        Rotina: EPSON_Obter_Estado_Cupom
        Função: Obtém o estado do cupom
        Parâmetros de Entrada: Estado, Fat-fechado; FatM-aberto ou Frente-de-Caixa (Ver tamanho máximo na documentação).                               
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Estado_Cupom")]
        public static extern int EPSON_Obter_Estado_Cupom([MarshalAs(UnmanagedType.VBByRefStr)]ref String Estado);
        /*==================================================================
        Rotina: EPSON_Obter_Dados_Jornada
        Função: Obtém os dados da jornada de trabalho
        Parâmetros de Entrada: Estado, Fat-fechado; FatM-aberto ou Frente-de-Caixa + ESPAÇO + Data Leitura X(Caso o Cupom esteja fechado) (Ver tamanho máximo na documentação).                              
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Dados_Jornada")]
        public static extern int EPSON_Obter_Dados_Jornada([MarshalAs(UnmanagedType.VBByRefStr)]ref String Estado);
        /*==================================================================
        Rotina: EPSON_Obter_Total_Troco
        Função: Obtém as informações da última mudança de fundo de troco
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Total_Troco")]
        public static extern int EPSON_Obter_Total_Troco([MarshalAs(UnmanagedType.VBByRefStr)]ref String Troco);
        /*==================================================================
        Rotina: EPSON_Obter_Contadores
        Função: Obtém as informações do número do último documento
        Parâmetros de Entrada: Dados, para identificar com qual documento se está trabalhando, deve-se passar um 'M', para o modelo de documento:
                                       M - retorna o número do último registro de Memória Fiscal.
                                       F - retorna o número do último cupom fiscal.
                                       V - retorna o número do último cupom fiscal cancelado.
                                       C - retorna o número do último Comprovante de Crédito ou Débito.
                                       O - retorna o número do último Relatório Gerencial (ver Relatório Gerencial)                                       
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Contadores")]
        public static extern int EPSON_Obter_Contadores([MarshalAs(UnmanagedType.VBByRefStr)]ref String Dados);
        /*==================================================================
        Rotina: EPSON_Obter_Numero_ECF_Loja
        Função: Obtém o número do ECF e da loja
        Parâmetros de Entrada: Dados, número da Loja, vai das posições 1 a 9999 (Ver tamanho máximo na documentação).                              
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Numero_ECF_Loja")]
        public static extern int EPSON_Obter_Numero_ECF_Loja([MarshalAs(UnmanagedType.VBByRefStr)]ref String Dados);
        /*==================================================================
        Rotina: EPSON_Obter_Dados_Ultima_RZ
        Função: Obtém as informações da última redução Z
        Parâmetros de Entrada: Dados, informações da última redução Z, podendo ser Data Última RZ, Data da Última Transação e a Data da Operação do Movimento (Ver tamanho máximo na documentação).                              
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Dados_Ultima_RZ")]
        public static extern int EPSON_Obter_Dados_Ultima_RZ([MarshalAs(UnmanagedType.VBByRefStr)]ref String Dados);
        /*==================================================================
        Rotina: EPSON_Obter_Total_JornadaEX
        Função: Obtém o total da jornada atual ou de dias anteriores
        Parâmetros de Entrada: Opcao, separado com espaço: "Loja" "Cupom." E "Alíquota", identificando se deseja a jornada de um cupom específico ou de uma loja específica..
                               CRZ, número da RZ referente a jornada a ser impressa ou vazio indica jornada atual.<br>
                               Dados, resposta do computador referente a resposta do com totais.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Total_JornadaEX")]
        public static extern int EPSON_Obter_Total_JornadaEX(string Opcao, string CRZ, [MarshalAs(UnmanagedType.VBByRefStr)]ref String Dados);
        /*==================================================================
        Rotina: EPSON_Obter_Venda_Bruta
        Função: Obtém o valor bruto da venda
        Parâmetros de Entrada: Bruto, valor bruto, referente a venda bruta do dia.                              
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Obter_Venda_Bruta")]
        public static extern int EPSON_Obter_Venda_Bruta([MarshalAs(UnmanagedType.VBByRefStr)]ref String Bruto, [MarshalAs(UnmanagedType.VBByRefStr)]ref String UltimoBruto);
        /*==================================================================
        Rotina: EPSON_Config_Relatorio_Gerencial
        Função: Configura um relatório gerencial
        Parâmetros de Entrada: Descrição, referente a descrição do relatório gerencial.                              
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Config_Relatorio_Gerencial")]
        public static extern int EPSON_Config_Relatorio_Gerencial(string Descricao);
        /*==================================================================
        Rotina: EPSON_Config_Forma_Pagamento
        Função: Configura formas de pagamento
        Parâmetros de Entrada: Vinculado, para numero da vinculação.
                               Numero, para número de forma de pagamento.
                               Descricao, para descrição da forma de pagamento.        
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Config_Forma_Pagamento")]
        public static extern int EPSON_Config_Forma_Pagamento(bool Vinculado, string Numero, string Descricao);
        /*==================================================================
        Rotina: EPSON_Config_Totalizador_NaoFiscal
        Função: Configura totalizadores não fiscais divergente do IT-TEFFBII definir N1 como T1, N2 como T2, N3 como T3, N4 como T4, N5 como T5, N6 como T6, N7 como T7, N8 como T8, os valores de um totalizador devem ser definido de 1 a 8.
        Parâmetros de Entrada: Numero_Totalizador, Numero do totalizador, Descricao, para descrição do totalizador.        
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Config_Totalizador_NaoFiscal")]
        public static extern int EPSON_Config_Totalizador_NaoFiscal(string Descricao, ref int Numero_Totalizador);
        /*==================================================================
        Rotina: EPSON_Config_Aliquota
        Função: Configura uma alíquota
        Parâmetros de Entrada: Taxa, para taxa de ICMS ou ISS.
                               ISS, para definir se a taxa é ISS, (True) para ISS, (False) para ICMS.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Config_Aliquota")]
        public static extern int EPSON_Config_Aliquota(string Taxa, Boolean ISS);
        /*==================================================================
        Rotina: EPSON_Impressora_Abrir_Gaveta
        Função: Abre a gaveta de dinheiro
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Impressora_Abrir_Gaveta")]
        public static extern int EPSON_Impressora_Abrir_Gaveta();
        /*==================================================================
        Rotina: EPSON_Cheque_Imprimir
        Função: Imprime um cheque de um banco
        Parâmetros de Entrada: Registro, registro do banco que deverá ser impresso o cheque.
                               Valor, valor que deverá constar no cheque.
                               decValor, casas decimais do valor passado.
                               Favorecido, favorecido do cheque.
                               Cidade, cidade que deverá constar no cheque.
                               Dados, data que deverá constar no cheque.
                               Mensagem, mensagem que deverá ser impressa no cheque.                                
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Cheque_Imprimir")]
        public static extern int EPSON_Cheque_Imprimir(string Registro, string Valor, int decValor, string Favorecido, string Cidade, string Dados, string Mensagem);
        /*==================================================================
        Rotina: EPSON_Autenticar_Imprimir
        Função: Imprime uma autenticação
        Parâmetros de Entrada: Mensagem, mensagem que deverá ser impressa na autenticação.
        ==================================================================*/
        [DllImport("InterfaceEpson.dll", EntryPoint = "EPSON_Autenticar_Imprimir")]
        public static extern int EPSON_Autenticar_Imprimir(string Mensagem);
    }
}
