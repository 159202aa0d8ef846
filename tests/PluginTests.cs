using nfsecomum;
using System;
using Xunit;

namespace tests
{
    public class PluginTests
    {
        private readonly IPluginSolucao plugin = new plugins.plugin_infisc_v4_rtc();

        [Fact]
        public void VersaoERetornaURLs()
        {
            String versao = "", producao = "", homologacao = "";
            plugin.Versao(ref versao);
            plugin.RetornaURLs(ref producao, ref homologacao);

            Assert.Equal("1", versao);
            Assert.Equal("https://nfse.santiago.rs.gov.br/services/nfse/ws/Servicos", producao);
            Assert.Equal("https://santiago-homol.infisc.com.br/services/nfse/ws/Servicos", homologacao);
        }
    }
}
