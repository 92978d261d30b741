/*
 * Tests port handling. Opening fails and is logged when the ECF library cannot be found from the
 * working directory. While the port is closed, commands fail with a no-communication error, and
 * they work again once a valid port is reopened.
 */
using System.IO;
using Xunit;

namespace IT_EPFBII.Tests
{
    public class PortaTests
    {
        [Fact]
        public void AbrirPorta_sem_a_DLL_do_ECF_falha_e_registra_o_erro()
        {
            string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            string atual = Directory.GetCurrentDirectory();
            // The working directory is switched to a new, empty temporary folder. The library
            // lookup finds nothing there, and the error log is written into that folder. The
            // finally block restores the directory so later tests still find bobina.txt and the
            // log.
            Directory.SetCurrentDirectory(pasta);
            try
            {
                Assert.False(new IT_EPFBII().DRABERIX_AbrirPorta("COM1"));
                Assert.Contains("Ausência da DLL do ECF", File.ReadAllText(Path.Combine(pasta, IT_ABS.DLL_Logs.Arquivo)));
            }
            finally
            {
                Directory.SetCurrentDirectory(atual);
            }
        }

        [Fact]
        public void Porta_aberta_e_fechada_e_comando_com_a_porta_fechada_falha_sem_comunicacao()
        {
            IT_EPFBII ecf = Ecf.Abrir();
            Assert.True(ecf.DRABERIX_FecharPorta("COM1"), Ecf.UltimoErro());

            Assert.False(ecf.DRABERIX_LeituraX());
            Assert.Contains("PDV sem comunicação com o ECF!", Ecf.UltimoErro());

            // Um nome de porta que não é COMn dá a porta 0, que não abre.
            Assert.False(ecf.DRABERIX_AbrirPorta("COM10"));
            // After the failed COM10 attempt, reopening COM1 succeeds and commands work again.
            Assert.True(ecf.DRABERIX_AbrirPorta("COM1"), Ecf.UltimoErro());
            Assert.True(ecf.DRABERIX_LeituraX(), Ecf.UltimoErro());
        }
    }
}
