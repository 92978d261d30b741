/* Stand-in for the vendor's InterfaceEpson.dll and the Epson fiscal printer (ECF) behind it.
 * It exports the EPSON_* functions that IT_EPFBII calls, keeps one printer in memory per process and
 * prints every document by appending its lines to bobina.txt (the paper roll) in the current
 * directory. A command returns 0 on success; on failure it returns non-zero, leaves the printer
 * unchanged and keeps the result code for EPSON_Obter_Estado_Impressora. */
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

#define MAX_ITENS 999
#define MAX_PAGAMENTOS 20
#define NUM_ALIQUOTAS 24

enum { COO, CRZ, CRO, GNF, CDC, NFC, GRG, CCF, CFC, CFD, DFI, NCN, UCF, CLX, NUM_CONTADORES };
enum { NENHUM = 0, CUPOM_FISCAL = 1, CCD = 2, RELATORIO_GERENCIAL = 4 };

typedef struct { long long valor; int aliquota; int cancelado; } Item;
typedef struct { char forma[32]; long long valor; } Pagamento;

typedef struct {
    long long bruto, cancelado, desconto;
    long long aliquota[NUM_ALIQUOTAS];
} Totais;

static int porta_aberta, com_resposta, resultado;
static int gaveta_aberta;
static int dia_aberto, movimento, documento;
static char data_abertura[9] = "00000000";
static int coo_inicial_dia;
static int contador[NUM_CONTADORES] = { [CRO] = 1 };
static long long gt;
static Totais dia;
static char aliquotas[NUM_ALIQUOTAS][6];

/* o cupom fiscal atual, ou o último */
static Item itens[MAX_ITENS];
static int num_itens, fase; /* fase: 0 itens, 1 desconto/acréscimo dado, 2 pagando */
static long long desconto_acrescimo, pago;
static Pagamento pagamentos[MAX_PAGAMENTOS];
static int num_pagamentos, cupom_fechado, cupom_cancelavel;
static char mensagem[2048];

static struct {
    int existe;
    char data[9], hora[7], data_movimento[9];
    int coo_inicial, coo_z, crz, cro;
    long long gt, bruto;
    Totais totais;
} ultima_rz;

/* ---------- respostas ---------- */

static int fim(int codigo)
{
    resultado = codigo;
    com_resposta = 1;
    return codigo != 0;
}

static int sem_porta(void)
{
    com_resposta = 0;
    return 1;
}

#define COMANDO if (!porta_aberta) return sem_porta()
#define EXIGE(condicao, codigo) if (!(condicao)) return fim(codigo)

/* ---------- conversões ---------- */

static const char *texto(const char *s) { return s ? s : ""; }

/* Lê uma string só de dígitos; 0 quando vazia, com outro caractere ou longa demais. */
static int digitos(const char *s, long long *valor)
{
    s = texto(s);
    size_t n = strlen(s);
    if (n == 0 || n > 17 || strspn(s, "0123456789") != n)
        return 0;
    sscanf(s, "%lld", valor);
    return 1;
}

static long long potencia10(int n)
{
    long long p = 1;
    while (n-- > 0)
        p *= 10;
    return p;
}

/* Valor com casas decimais implícitas convertido em centavos, truncado. */
static int centavos(const char *s, int casas, long long *valor)
{
    if (!digitos(s, valor) || casas < 0 || casas > 9)
        return 0;
    *valor = casas <= 2 ? *valor * potencia10(2 - casas) : *valor / potencia10(casas - 2);
    return 1;
}

/* Valor com casas decimais implícitas em texto: 12345 com 2 casas dá "123,45". */
static const char *decimal(long long valor, int casas, char *buf)
{
    long long p = potencia10(casas), absoluto = valor < 0 ? -valor : valor;
    if (casas == 0)
        sprintf(buf, "%lld", valor);
    else
        sprintf(buf, "%s%lld,%0*lld", valor < 0 ? "-" : "", absoluto / p, casas, absoluto % p);
    return buf;
}

static const char *moeda(long long valor, char *buf) { return decimal(valor, 2, buf); }

/* Copia a resposta para o buffer do chamador, sem passar do tamanho que ele preparou. */
static void responde(char *buf, const char *resposta, size_t tamanho)
{
    if (!buf)
        return;
    size_t n = strlen(buf);
    memcpy(buf, resposta, n < tamanho ? n : tamanho);
}

static void numero(char *buf, int pos, int largura, long long valor)
{
    char tmp[32];
    sprintf(tmp, "%0*lld", largura, valor);
    memcpy(buf + pos, tmp, largura);
}

static void agora(char *data, char *hora)
{
    time_t t = time(NULL);
    struct tm *tm = localtime(&t);
    if (data)
        strftime(data, 9, "%d%m%Y", tm);
    if (hora)
        strftime(hora, 7, "%H%M%S", tm);
}

/* ---------- bobina ---------- */

static void imprime(const char *formato, ...)
{
    FILE *f = fopen("bobina.txt", "a");
    if (!f)
        return;
    va_list args;
    va_start(args, formato);
    vfprintf(f, formato, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
}

static void imprime_linhas(const char *s)
{
    char linha[1024];
    s = texto(s);
    while (*s) {
        size_t n = strcspn(s, "\n");
        snprintf(linha, sizeof linha, "%.*s", (int)n, s);
        imprime("%s", linha);
        s += n + (s[n] == '\n');
    }
}

/* Abre um documento: toma o próximo COO e imprime o cabeçalho. */
static void novo_documento(const char *titulo)
{
    char data[9], hora[7];
    agora(data, hora);
    contador[COO]++;
    cupom_cancelavel = 0;
    imprime("----------------------------------------");
    imprime("%.2s/%.2s/%.4s %.2s:%.2s:%.2s       COO:%06d", data, data + 2, data + 4, hora, hora + 2, hora + 4, contador[COO]);
    imprime("%s", titulo);
}

static void imprime_totais(const Totais *t)
{
    char v[32];
    imprime("VENDA BRUTA DIARIA: %s", moeda(t->bruto, v));
    imprime("CANCELAMENTOS: %s", moeda(t->cancelado, v));
    imprime("DESCONTOS: %s", moeda(t->desconto, v));
    for (int i = 0; i < NUM_ALIQUOTAS; i++)
        if (aliquotas[i][0])
            imprime("%-5s %s", aliquotas[i], moeda(t->aliquota[i], v));
    imprime("GRANDE TOTAL: %s", moeda(gt, v));
}

/* ---------- cupom fiscal ---------- */

static long long total_cupom(void)
{
    long long total = desconto_acrescimo;
    for (int i = 0; i < num_itens; i++)
        if (!itens[i].cancelado)
            total += itens[i].valor;
    return total;
}

/* "T" + 4 dígitos, "F", "I" ou "N": o índice na tabela de alíquotas, cadastrando no primeiro uso. */
static int aliquota(const char *s)
{
    long long v;
    s = texto(s);
    if (!((s[0] == 'T' && strlen(s) == 5 && digitos(s + 1, &v)) || !strcmp(s, "F") || !strcmp(s, "I") || !strcmp(s, "N")))
        return -1;
    for (int i = 0; i < NUM_ALIQUOTAS; i++) {
        if (!aliquotas[i][0])
            strcpy(aliquotas[i], s);
        if (!strcmp(aliquotas[i], s))
            return i;
    }
    return -1;
}

/* Soma (sinal 1) ou retira (sinal -1) o cupom dos totais do dia. */
static void totaliza_cupom(int sinal)
{
    for (int i = 0; i < num_itens; i++)
        if (!itens[i].cancelado)
            dia.aliquota[itens[i].aliquota] += sinal * itens[i].valor;
    if (desconto_acrescimo < 0)
        dia.desconto -= sinal * desconto_acrescimo;
}

int EPSON_Serial_Abrir_Porta(int Velocidade, int Porta)
{
    if (Porta < 1 || Velocidade <= 0) {
        if (!porta_aberta)
            return sem_porta();
        return fim(0x0217);
    }
    porta_aberta = 1;
    return fim(0);
}

int EPSON_Serial_Fechar_Porta(void)
{
    COMANDO;
    porta_aberta = 0;
    return fim(0);
}

int EPSON_Obter_Estado_Impressora(char *Erro)
{
    char resposta[21];
    if (!com_resposta)
        return 1;
    sprintf(resposta, "00000000%04X%04X%04X", gaveta_aberta ? 0 : 0x1000, 0xC000 | (dia_aberto ? 0x80 : 0) | documento, resultado);
    responde(Erro, resposta, 20);
    return 0;
}

int EPSON_RelatorioFiscal_Abrir_Dia(void)
{
    COMANDO;
    EXIGE(!dia_aberto, 0x0802);
    EXIGE(documento == NENHUM, 0x0101);
    novo_documento("LEITURA X - ABERTURA DO DIA");
    contador[CLX]++;
    coo_inicial_dia = contador[COO];
    agora(data_abertura, NULL);
    dia_aberto = 1;
    imprime_totais(&dia);
    return fim(0);
}

int EPSON_Fiscal_Abrir_Cupom(const char *CNPJ, const char *RazaoSocial, const char *Endereco1, const char *Endereco2, int Posicao)
{
    COMANDO;
    EXIGE(dia_aberto, 0x0801);
    EXIGE(documento == NENHUM, 0x0101);
    novo_documento("CUPOM FISCAL");
    contador[CCF]++;
    contador[UCF] = contador[COO];
    documento = CUPOM_FISCAL;
    movimento = 1;
    num_itens = fase = num_pagamentos = cupom_fechado = 0;
    desconto_acrescimo = pago = 0;
    mensagem[0] = '\0';
    if (*texto(CNPJ))
        imprime("CPF/CNPJ consumidor: %s", CNPJ);
    if (*texto(RazaoSocial))
        imprime("Nome: %s", RazaoSocial);
    if (*texto(Endereco1) || *texto(Endereco2))
        imprime("Endereco: %s %s", texto(Endereco1), texto(Endereco2));
    imprime("ITEM CODIGO DESCRICAO QTD UN VL_UNIT ALIQ VL_ITEM");
    return fim(0);
}

int EPSON_Fiscal_Vender_Item(const char *Codigo, const char *Descricao, const char *Quantidade, int decQuantidade, const char *Unidade,
                             const char *PrecoUnitario, int decPrecoUnitario, const char *Aliquotas, int Linhas)
{
    long long qtde, preco;
    char q[32], p[32], v[32];
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL && fase == 0, 0x0101);
    EXIGE(num_itens < MAX_ITENS, 0x0903);
    EXIGE(strlen(texto(Quantidade)) <= 7 && digitos(Quantidade, &qtde) && qtde > 0 && decQuantidade >= 0 && decQuantidade <= 3, 0x0A22);
    EXIGE(strlen(texto(PrecoUnitario)) <= 8 && digitos(PrecoUnitario, &preco) && preco > 0 && decPrecoUnitario >= 0 && decPrecoUnitario <= 3, 0x0A21);
    int indice = aliquota(Aliquotas);
    EXIGE(indice >= 0, 0x0910);
    Item *item = &itens[num_itens++];
    item->valor = qtde * preco * 100 / potencia10(decQuantidade + decPrecoUnitario);
    item->aliquota = indice;
    item->cancelado = 0;
    dia.bruto += item->valor;
    imprime("%03d %s %s %s %s x %s %s %s", num_itens, texto(Codigo), texto(Descricao), decimal(qtde, decQuantidade, q),
            texto(Unidade), decimal(preco, decPrecoUnitario, p), Aliquotas, moeda(item->valor, v));
    return fim(0);
}

static int cancela_item(int numero)
{
    char v[32];
    Item *item = &itens[numero - 1];
    item->cancelado = 1;
    dia.cancelado += item->valor;
    imprime("CANCELAMENTO ITEM %03d -%s", numero, moeda(item->valor, v));
    return fim(0);
}

int EPSON_Fiscal_Cancelar_Item(const char *NumeroItem)
{
    long long numero;
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL && fase == 0, 0x0101);
    EXIGE(digitos(NumeroItem, &numero) && numero >= 1 && numero <= num_itens && !itens[numero - 1].cancelado, 0x0A16);
    return cancela_item((int)numero);
}

int EPSON_Fiscal_Cancelar_Ultimo_Item(void)
{
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL && fase == 0, 0x0101);
    EXIGE(num_itens > 0 && !itens[num_itens - 1].cancelado, 0x0A1D);
    return cancela_item(num_itens);
}

int EPSON_Fiscal_Desconto_Acrescimo_Subtotal(const char *Valor, int decValor, int Desconto, int Porcentagem)
{
    long long valor;
    char v[32];
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL && fase < 2, 0x0101);
    EXIGE(num_itens > 0, 0x0A0F);
    EXIGE(fase == 0, 0x0A1F);
    long long subtotal = total_cupom();
    EXIGE(Porcentagem ? digitos(Valor, &valor) && decValor >= 0 && decValor <= 4 : centavos(Valor, decValor, &valor), 0x0A0C);
    if (Porcentagem)
        valor = subtotal * valor / (100 * potencia10(decValor));
    EXIGE(valor > 0, 0x0E04);
    EXIGE(!Desconto || valor < subtotal, 0x0A0C);
    desconto_acrescimo = Desconto ? -valor : valor;
    fase = 1;
    imprime("%s SUBTOTAL %s", Desconto ? "DESCONTO" : "ACRESCIMO", moeda(desconto_acrescimo, v));
    return fim(0);
}

int EPSON_Fiscal_Pagamento(const char *Pagamento, const char *Valor, int decValor, const char *Descricao1, const char *Descricao2)
{
    long long valor;
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL, 0x0101);
    EXIGE(num_itens > 0, 0x0A0F);
    EXIGE(total_cupom() > 0, 0x0909);
    EXIGE(*texto(Pagamento) && strlen(Pagamento) < sizeof pagamentos[0].forma && !strchr(Pagamento, ' '), 0x0908);
    EXIGE(num_pagamentos < MAX_PAGAMENTOS, 0x0906);
    EXIGE(centavos(Valor, decValor, &valor) && valor > 0, 0x0E04);
    strcpy(pagamentos[num_pagamentos].forma, Pagamento);
    pagamentos[num_pagamentos++].valor = valor;
    pago += valor;
    fase = 2;
    return fim(0);
}

int EPSON_Fiscal_Imprimir_MensagemEX(const char *Mensagem)
{
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL, 0x0101);
    snprintf(mensagem, sizeof mensagem, "%s", texto(Mensagem));
    return fim(0);
}

int EPSON_Fiscal_Fechar_Cupom(int CortaPapel, int CupomAdicional)
{
    char v[32];
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL, 0x0101);
    EXIGE(num_itens > 0, 0x0A0F);
    long long total = total_cupom();
    EXIGE(total > 0, 0x0909);
    EXIGE(pago >= total, 0x0A09);
    imprime("TOTAL R$ %s", moeda(total, v));
    for (int i = 0; i < num_pagamentos; i++)
        imprime("%s %s", pagamentos[i].forma, moeda(pagamentos[i].valor, v));
    imprime("TROCO R$ %s", moeda(pago - total, v));
    imprime_linhas(mensagem);
    totaliza_cupom(1);
    gt += total;
    documento = NENHUM;
    cupom_fechado = cupom_cancelavel = 1;
    return fim(0);
}

static int cancela_cupom(void)
{
    char v[32];
    COMANDO;
    EXIGE(documento == CUPOM_FISCAL || (documento == NENHUM && cupom_cancelavel), 0x0A13);
    long long total = total_cupom();
    if (documento == NENHUM) {
        totaliza_cupom(-1);
        novo_documento("CUPOM FISCAL CANCELADO");
        imprime("COO DO CUPOM: %06d", contador[UCF]);
    } else {
        imprime("CUPOM CANCELADO");
    }
    imprime("VALOR CANCELADO R$ %s", moeda(total, v));
    dia.cancelado += total;
    contador[CFC]++;
    documento = NENHUM;
    cupom_fechado = cupom_cancelavel = 0;
    return fim(0);
}

int EPSON_Fiscal_Cancelar_Cupom(void) { return cancela_cupom(); }

int EPSON_Fiscal_Cancelar_CupomEX(void) { return cancela_cupom(); }

int EPSON_Fiscal_Obter_SubTotal(char *SubTotal)
{
    char resposta[15];
    COMANDO;
    sprintf(resposta, "%014lld", total_cupom());
    responde(SubTotal, resposta, 14);
    return fim(0);
}

/* ---------- documentos não fiscais ---------- */

int EPSON_NaoFiscal_Abrir_CCD(const char *Forma_Pagamento, const char *Valor_Pagamento, int Casas_Decimais, const char *Numero_Parcelas)
{
    long long valor, parcelas;
    int i;
    char v[32];
    COMANDO;
    EXIGE(documento == NENHUM, 0x0101);
    EXIGE(centavos(Valor_Pagamento, Casas_Decimais, &valor), 0x0E04);
    for (i = 0; cupom_fechado && i < num_pagamentos; i++)
        if (!strcmp(pagamentos[i].forma, texto(Forma_Pagamento)) && pagamentos[i].valor == valor)
            break;
    EXIGE(cupom_fechado && i < num_pagamentos, 0x0908);
    EXIGE(digitos(Numero_Parcelas, &parcelas) && parcelas >= 1 && parcelas <= 99, 0x0E1B);
    novo_documento("COMPROVANTE DE CREDITO OU DEBITO");
    contador[GNF]++;
    contador[CDC]++;
    documento = CCD;
    imprime("COO DO CUPOM: %06d", contador[UCF]);
    imprime("%s R$ %s PARCELAS: %lld", Forma_Pagamento, moeda(valor, v), parcelas);
    return fim(0);
}

int EPSON_NaoFiscal_Imprimir_LinhaEX(const char *Texto)
{
    COMANDO;
    EXIGE(documento == CCD || documento == RELATORIO_GERENCIAL, 0x0101);
    imprime_linhas(Texto);
    return fim(0);
}

int EPSON_NaoFiscal_Fechar_CCD(int Corta_Papel)
{
    COMANDO;
    EXIGE(documento == CCD, 0x0101);
    documento = NENHUM;
    return fim(0);
}

int EPSON_NaoFiscal_Abrir_Relatorio_Gerencial(const char *NumeroRelatorio)
{
    long long numero;
    char titulo[64];
    COMANDO;
    EXIGE(documento == NENHUM, 0x0101);
    EXIGE(digitos(NumeroRelatorio, &numero) && numero >= 1 && numero <= 20, 0x0E02);
    sprintf(titulo, "RELATORIO GERENCIAL %02lld", numero);
    novo_documento(titulo);
    contador[GNF]++;
    contador[GRG]++;
    documento = RELATORIO_GERENCIAL;
    return fim(0);
}

int EPSON_NaoFiscal_Fechar_Relatorio_Gerencial(int CortaPapel)
{
    COMANDO;
    EXIGE(documento == RELATORIO_GERENCIAL, 0x0101);
    documento = NENHUM;
    return fim(0);
}

static int movimento_caixa(const char *titulo, const char *Valor, int decValor)
{
    long long valor;
    char v[32];
    COMANDO;
    EXIGE(dia_aberto, 0x0801);
    EXIGE(documento == NENHUM, 0x0101);
    EXIGE(centavos(Valor, decValor, &valor) && valor > 0, 0x0E04);
    novo_documento(titulo);
    contador[GNF]++;
    movimento = 1;
    imprime("VALOR R$ %s", moeda(valor, v));
    return fim(0);
}

int EPSON_NaoFiscal_Sangria(const char *Valor, int decValor) { return movimento_caixa("SANGRIA", Valor, decValor); }

int EPSON_NaoFiscal_Fundo_Troco(const char *Valor, int decValor) { return movimento_caixa("SUPRIMENTO (FUNDO DE TROCO)", Valor, decValor); }

/* ---------- relatórios fiscais ---------- */

int EPSON_RelatorioFiscal_LeituraX(void)
{
    COMANDO;
    EXIGE(documento == NENHUM, 0x0101);
    novo_documento("LEITURA X");
    contador[CLX]++;
    imprime_totais(&dia);
    return fim(0);
}

int EPSON_RelatorioFiscal_RZEx(int HorarioVerao)
{
    COMANDO;
    EXIGE(dia_aberto, 0x0801);
    EXIGE(documento == NENHUM, 0x0101);
    novo_documento("REDUCAO Z");
    contador[CRZ]++;
    imprime("CRZ: %04d  MOVIMENTO DE %.2s/%.2s/%.4s", contador[CRZ], data_abertura, data_abertura + 2, data_abertura + 4);
    imprime_totais(&dia);
    ultima_rz.existe = 1;
    agora(ultima_rz.data, ultima_rz.hora);
    strcpy(ultima_rz.data_movimento, data_abertura);
    ultima_rz.coo_inicial = coo_inicial_dia;
    ultima_rz.coo_z = contador[COO];
    ultima_rz.crz = contador[CRZ];
    ultima_rz.cro = contador[CRO];
    ultima_rz.gt = gt;
    ultima_rz.totais = dia;
    memset(&dia, 0, sizeof dia);
    dia_aberto = movimento = cupom_fechado = 0;
    return fim(0);
}

/* ---------- leituras ---------- */

int EPSON_Obter_Estado_Cupom(char *Estado)
{
    char resposta[58];
    COMANDO;
    memset(resposta, ' ', sizeof resposta);
    numero(resposta, 0, 2, documento);
    numero(resposta, 2, 6, contador[COO]);
    numero(resposta, 8, 13, total_cupom());
    responde(Estado, resposta, 57);
    return fim(0);
}

int EPSON_Obter_Dados_Jornada(char *Estado)
{
    char resposta[68];
    COMANDO;
    memset(resposta, ' ', sizeof resposta);
    memcpy(resposta, data_abertura, 8);
    resposta[64] = dia_aberto ? '1' : '2';
    resposta[65] = dia_aberto && movimento ? '1' : '2';
    resposta[66] = dia_aberto ? '2' : '1';
    responde(Estado, resposta, 67);
    return fim(0);
}

int EPSON_Obter_Contadores(char *Dados)
{
    char resposta[86];
    COMANDO;
    memset(resposta, ' ', sizeof resposta);
    for (int i = 0; i < NUM_CONTADORES; i++)
        numero(resposta, i * 6, 6, contador[i]);
    responde(Dados, resposta, 85);
    return fim(0);
}

int EPSON_Obter_Numero_ECF_Loja(char *Dados)
{
    COMANDO;
    responde(Dados, "0010001 ", 8);
    return fim(0);
}

int EPSON_Obter_Dados_Ultima_RZ(char *Dados)
{
    static char resposta[1169];
    COMANDO;
    EXIGE(ultima_rz.existe, 0x0101);
    memset(resposta, ' ', sizeof resposta);
    memcpy(resposta, ultima_rz.data, 8);
    memcpy(resposta + 8, ultima_rz.hora, 6);
    numero(resposta, 14, 6, ultima_rz.coo_inicial);
    numero(resposta, 20, 6, ultima_rz.coo_z);
    numero(resposta, 26, 6, ultima_rz.crz);
    numero(resposta, 32, 6, ultima_rz.cro);
    numero(resposta, 86, 18, ultima_rz.gt);
    numero(resposta, 104, 17, ultima_rz.totais.cancelado);
    numero(resposta, 155, 17, ultima_rz.totais.desconto);
    for (int i = 0; i < NUM_ALIQUOTAS && aliquotas[i][0]; i++) {
        memcpy(resposta + 257 + i * 5, aliquotas[i], strlen(aliquotas[i]));
        numero(resposta, 383 + i * 17, 17, ultima_rz.totais.aliquota[i]);
    }
    memcpy(resposta + 1159, ultima_rz.data_movimento, 8);
    responde(Dados, resposta, 1168);
    return fim(0);
}

int EPSON_Obter_Venda_Bruta(char *Bruto, char *UltimoBruto)
{
    char resposta[17];
    COMANDO;
    sprintf(resposta, "%016lld", dia.bruto);
    responde(Bruto, resposta, 16);
    sprintf(resposta, "%016lld", ultima_rz.totais.bruto);
    responde(UltimoBruto, resposta, 16);
    return fim(0);
}

/* ---------- impressora ---------- */

int EPSON_Impressora_Abrir_Gaveta(void)
{
    COMANDO;
    gaveta_aberta = 1;
    return fim(0);
}

int EPSON_Cheque_Imprimir(const char *Registro, const char *Valor, int decValor, const char *Favorecido, const char *Cidade,
                          const char *Dados, const char *Mensagem)
{
    long long valor;
    char v[32];
    COMANDO;
    EXIGE(documento == NENHUM, 0x0101);
    EXIGE(centavos(Valor, decValor, &valor), 0x0A0B);
    imprime("---------------- CHEQUE ----------------");
    imprime("BANCO %s  R$ %s", texto(Registro), moeda(valor, v));
    imprime("A %s", texto(Favorecido));
    imprime("%s, %s", texto(Cidade), texto(Dados));
    imprime_linhas(Mensagem);
    return fim(0);
}

int EPSON_Autenticar_Imprimir(const char *Mensagem)
{
    COMANDO;
    EXIGE(documento == NENHUM, 0x0101);
    imprime("AUTENTICACAO: %s", texto(Mensagem));
    return fim(0);
}
