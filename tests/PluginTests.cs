/*
 * Runs the plugin end to end against an in-process NFS-e server and also checks some of its
 * converters directly. The class fixture starts one server for the whole class. Each test builds
 * requests with the private helpers, sends them through the plugin with the server URL and a test
 * certificate, and reads the reply string the plugin fills by reference. What the server received
 * is read from its Mensagens list, whose last entry is taken as the message of the call just made.
 */
using nfsecomum;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Xunit;

namespace tests
{
    /// <summary>The stand-in web service, started in-process on a free loopback port.</summary>
    public class Servidor : IDisposable
    {
        /// <summary>
        /// One server shared by every test of the class, so the data one test sends stays on it for
        /// the tests that follow.
        /// </summary>
        public readonly servidor_nfse.ServidorNfse Servico;

        public Servidor()
        {
            // Binding to port 0 lets the operating system pick a free loopback port, which is read
            // back from LocalEndpoint.
            System.Net.Sockets.TcpListener livre = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            livre.Start();
            Servico = new servidor_nfse.ServidorNfse(((System.Net.IPEndPoint)livre.LocalEndpoint).Port);
            // The listener is stopped only after the port is read, so the port is released and the
            // server can bind it.
            livre.Stop();
            Servico.Inicia();
        }

        public void Dispose()
        {
            // xUnit calls this once, after the last test of the class has run.
            Servico.Para();
        }
    }

    /// <summary>
    /// Each test sends as a provider of its own (CNPJ and InscricaoMunicipal), so its NFS-e are
    /// numbered from 1. The settings of complementos.txt hold one company each.
    /// </summary>
    public class PluginTests : IClassFixture<Servidor>
    {
        private const String CNPJ = "11222333000181";
        private const String CPF = "12345678909";
        private readonly plugins.plugin_infisc_v4_rtc conversor = new plugins.plugin_infisc_v4_rtc();
        /// <summary>
        /// The same object as conversor. Tests call the plugin interface through this field and the
        /// converter's own public methods through conversor.
        /// </summary>
        private readonly IPluginSolucao plugin;
        /// <summary>
        /// The PFX file is read from the test working directory with its password, once for each
        /// test instance.
        /// </summary>
        private readonly X509Certificate2 certificado = new X509Certificate2("certificado-teste.pfx", "1234");
        private readonly servidor_nfse.ServidorNfse servico;

        /// <summary>
        /// xUnit builds a new instance for every test but passes the same fixture each time.
        /// </summary>
        public PluginTests(Servidor servidor)
        {
            plugin = conversor;
            servico = servidor.Servico;
        }

        private static BeltaroEnviarLoteRpsEnvio Lote(String cpfCnpj, String inscricao)
        {
            // lote.xml is deserialized again on every call, so a test can change its batch without
            // affecting other tests.
            BeltaroEnviarLoteRpsEnvio envio = new BeltaroEnviarLoteRpsEnvio();
            using (System.IO.StreamReader leitor = new System.IO.StreamReader("lote.xml"))
            {
                envio.EnviarLoteRpsEnvio = (nfsetipos.EnviarLoteRpsEnvio)new System.Xml.Serialization.XmlSerializer(typeof(nfsetipos.EnviarLoteRpsEnvio)).Deserialize(leitor);
            }
            // Only the batch-level provider is replaced here. Whatever lote.xml holds inside the
            // RPS themselves is left as read.
            envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj = Prestador(cpfCnpj, inscricao).CpfCnpj;
            envio.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal = inscricao;
            return envio;
        }

        /// <summary>A provider identified by a CPF (11 digits) or a CNPJ.</summary>
        private static nfsetipos.tcIdentificacaoPrestador Prestador(String cpfCnpj, String inscricao)
        {
            nfsetipos.tcIdentificacaoPrestador prestador = new nfsetipos.tcIdentificacaoPrestador();
            prestador.CpfCnpj = new nfsetipos.tcCpfCnpj();
            // The choice rests only on length: "12345678909" (11 characters) becomes Cpf, while
            // "11222333000181" (14) or any other length, empty included, becomes Cnpj.
            prestador.CpfCnpj.ItemElementName = cpfCnpj.Length == 11 ? nfsetipos.ItemChoiceType.Cpf : nfsetipos.ItemChoiceType.Cnpj;
            prestador.CpfCnpj.Item = cpfCnpj;
            prestador.InscricaoMunicipal = inscricao;
            return prestador;
        }

        private String Envia(BeltaroEnviarLoteRpsEnvio envio)
        {
            // Starts empty; the plugin writes its converted reply through the ref parameter.
            String resposta = "";
            plugin.BeltaroEnviarLoteRps(envio, servico.Url, certificado, ref resposta);
            return resposta;
        }

        private String ConsultaLote(String inscricao, String protocolo)
        {
            BeltaroConsultarLoteRpsEnvio envio = new BeltaroConsultarLoteRpsEnvio();
            envio.ConsultarLoteRpsEnvio = new nfsetipos.ConsultarLoteRpsEnvio();
            // The provider document is always the class CNPJ here; only the inscription changes
            // between callers.
            envio.ConsultarLoteRpsEnvio.Prestador = Prestador(CNPJ, inscricao);
            envio.ConsultarLoteRpsEnvio.Protocolo = protocolo;
            String resposta = "";
            plugin.BeltaroConsultarLoteRps(envio, servico.Url, certificado, ref resposta);
            return resposta;
        }

        private String ConsultaRps(String cpfCnpj, String inscricao, String numero)
        {
            BeltaroConsultarNfseRpsEnvio envio = new BeltaroConsultarNfseRpsEnvio();
            envio.ConsultarNfseRpsEnvio = new nfsetipos.ConsultarNfseRpsEnvio();
            envio.ConsultarNfseRpsEnvio.Prestador = Prestador(cpfCnpj, inscricao);
            envio.ConsultarNfseRpsEnvio.IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
            envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = numero;
            // Series and type are fixed, so callers identify an RPS only by provider and number.
            envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie = "E";
            envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo = 1;
            String resposta = "";
            plugin.BeltaroConsultarNfseRps(envio, servico.Url, certificado, ref resposta);
            return resposta;
        }

        private String ConsultaFaixa(String cpfCnpj, String inscricao, String inicial, String final)
        {
            BeltaroConsultarNfseEnvio envio = new BeltaroConsultarNfseEnvio();
            envio.ConsultarNfseFaixaEnvio = new nfsetipos.ConsultarNfseFaixaEnvio();
            envio.ConsultarNfseFaixaEnvio.Prestador = Prestador(cpfCnpj, inscricao);
            envio.ConsultarNfseFaixaEnvio.Faixa = new nfsetipos.ConsultarNfseFaixaEnvioFaixa();
            envio.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial = inicial;
            envio.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal = final;
            // Only the first page of the range is requested.
            envio.ConsultarNfseFaixaEnvio.Pagina = "1";
            String resposta = "";
            plugin.BeltaroConsultarNfse(envio, servico.Url, certificado, ref resposta);
            return resposta;
        }

        private String Cancela(String cpfCnpj, String inscricao, String numero)
        {
            BeltaroCancelarNfseEnvio envio = new BeltaroCancelarNfseEnvio();
            envio.CancelarNfseEnvio = new nfsetipos.CancelarNfseEnvio();
            envio.CancelarNfseEnvio.Pedido = new nfsetipos.tcPedidoCancelamento();
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento = new nfsetipos.tcInfPedidoCancelamento();
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfsetipos.tcIdentificacaoNfse();
            nfsetipos.tcIdentificacaoNfse nfse = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse;
            nfse.Numero = numero;
            nfse.CpfCnpj = Prestador(cpfCnpj, inscricao).CpfCnpj;
            nfse.InscricaoMunicipal = inscricao;
            // Both codes are fixed; only the number and the provider change from one call to the
            // next.
            nfse.CodigoMunicipio = 4317400;
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento = 2;
            String resposta = "";
            plugin.BeltaroCancelarNfse(envio, servico.Url, certificado, ref resposta);
            return resposta;
        }

        private static XmlDocument Documento(String xml)
        {
            XmlDocument documento = new XmlDocument();
            documento.LoadXml(xml);
            return documento;
        }

        private static String Valor(String xml, String nome)
        {
            // Matches the local name in any namespace and returns the first match. If there is
            // none, the indexer returns null and InnerText throws, which fails the test.
            return Documento(xml).GetElementsByTagName(nome, "*")[0].InnerText;
        }

        /// <summary>The RPS number the reply pairs with its first NFS-e.</summary>
        private static String RpsDaPrimeiraNfse(String xml)
        {
            // Reads the first child of the first IdentificacaoRps, so it depends on the RPS number
            // being that element's first child.
            return Documento(xml).GetElementsByTagName("IdentificacaoRps", "*")[0].FirstChild.InnerText;
        }

        private XmlDocument UltimaMensagem()
        {
            // Tests in one xUnit class run one after another, so the last entry belongs to the
            // test that is running.
            return Documento(servico.Mensagens[servico.Mensagens.Count - 1]);
        }

        private List<String> Referencias()
        {
            List<String> uris = new List<String>();
            // Collects the URI of every XML-DSig Reference in the last message, in document order,
            // so an assertion checks both which elements were signed and in what order.
            foreach (XmlElement referencia in UltimaMensagem().GetElementsByTagName("Reference", "http://www.w3.org/2000/09/xmldsig#"))
            {
                uris.Add(referencia.GetAttribute("URI"));
            }
            return uris;
        }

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

        [Fact]
        public void EnviarLoteRpsRecebeProtocoloComAsAssinaturasAceitas()
        {
            String resposta = Envia(Lote(CNPJ, "100"));

            Assert.Equal("1", Valor(resposta, "NumeroLote"));
            Assert.NotEmpty(Valor(resposta, "Protocolo"));
            // Two signatures on the RPS ids come first, then one on the batch id.
            Assert.Equal(new[] { "#rps1", "#rps2", "#lote1" }, Referencias());
        }

        [Fact]
        public void EnviarLoteRpsSincronoEsperaAsNfse()
        {
            String resposta = "";
            // With the provider on inscription 200, the reply holds the NFS-e themselves, with
            // Situacao 4 and the first number 1.
            plugin.BeltaroEnviarLoteRpsSincrono(Lote(CNPJ, "200"), servico.Url, certificado, 3, 10, ref resposta);

            Assert.Equal("4", Valor(resposta, "Situacao"));
            Assert.Equal("1", Valor(resposta, "Numero"));
        }

        [Fact]
        public void ConsultarLoteRpsPeloProtocolo()
        {
            // The protocol returned by the send is the key for the batch query.
            String protocolo = Valor(Envia(Lote(CNPJ, "300")), "Protocolo");

            String resposta = ConsultaLote("300", protocolo);

            Assert.Equal("4", Valor(resposta, "Situacao"));
            Assert.Equal("1", Valor(resposta, "Numero"));
            Assert.Equal("1", RpsDaPrimeiraNfse(resposta));
        }

        [Fact]
        public void ConsultarNfseRpsPelaIdentificacao()
        {
            Envia(Lote(CNPJ, "400"));

            // RPS 2 of the batch maps to NFS-e 2, because this provider's numbering starts with
            // this batch.
            String resposta = ConsultaRps(CNPJ, "400", "2");

            Assert.Equal("2", Valor(resposta, "Numero"));
            Assert.NotEmpty(Valor(resposta, "CodigoVerificacao"));
        }

        [Fact]
        public void ConsultarNfsePorFaixa()
        {
            Envia(Lote(CNPJ, "500"));

            // A range of one note returns that note; the second query checks that a two-note range
            // starts with the note paired to RPS 1.
            String resposta = ConsultaFaixa(CNPJ, "500", "2", "2");
            String duasNotas = ConsultaFaixa(CNPJ, "500", "1", "2");
            // The service cannot read an empty final number and answers a SOAP fault with HTTP 500.
            String recusada = ConsultaFaixa(CNPJ, "500", "1", "");

            Assert.Equal("2", Valor(resposta, "Numero"));
            Assert.Equal("1", RpsDaPrimeiraNfse(duasNotas));
            // Even for a refused call, the converter returns a regular range reply with a single
            // message list instead of the fault.
            Assert.Equal("ConsultarNfseFaixaResposta", Documento(recusada).DocumentElement.LocalName);
            Assert.Single(Documento(recusada).GetElementsByTagName("ListaMensagemRetorno", "*"));
        }

        [Fact]
        public void CancelarNfse()
        {
            Envia(Lote(CNPJ, "600"));

            String resposta = Cancela(CNPJ, "600", "1");

            Assert.Equal("1", Valor(resposta, "Numero"));
            Assert.NotEmpty(Valor(resposta, "DataHora"));
            // A single reference with an empty URI, which in XML-DSig signs the whole document.
            Assert.Equal(new[] { "" }, Referencias());
        }

        [Fact]
        public void PrestadorComCpfVaiComoCpfEmCadaJob()
        {
            String resposta = Envia(Lote(CPF, "900"));
            // Four Cpf: the batch, its two providers and the first taker of lote.xml.
            int cpfsDoLote = UltimaMensagem().GetElementsByTagName("Cpf").Count;
            ConsultaRps(CPF, "900", "1");
            int cpfsDaConsultaRps = UltimaMensagem().GetElementsByTagName("Cpf").Count;
            ConsultaFaixa(CPF, "900", "1", "1");
            int cpfsDaConsultaFaixa = UltimaMensagem().GetElementsByTagName("Cpf").Count;
            String cancelamento = Cancela(CPF, "900", "1");

            Assert.NotEmpty(Valor(resposta, "Protocolo"));
            Assert.Equal(4, cpfsDoLote);
            Assert.Equal(1, cpfsDaConsultaRps);
            Assert.Equal(1, cpfsDaConsultaFaixa);
            // The cancellation request sent last also carries one Cpf, and the cancellation reply
            // echoes the CPF back.
            Assert.Single(UltimaMensagem().GetElementsByTagName("Cpf"));
            Assert.Equal(CPF, Valor(cancelamento, "Cpf"));
        }

        [Fact]
        public void MensagensDoServicoChegamNaResposta()
        {
            Envia(Lote(CNPJ, "700"));
            String repetido = "";
            // This resends the batch the previous line already sent for inscription 700, so the
            // service answers E03 and the plugin passes that code through.
            plugin.BeltaroEnviarLoteRpsSincrono(Lote(CNPJ, "700"), servico.Url, certificado, 3, 10, ref repetido);
            String protocoloDesconhecido = ConsultaLote("700", "999999");
            Cancela(CNPJ, "700", "1");
            String segundoCancelamento = Cancela(CNPJ, "700", "1");

            Assert.Equal("E03", Valor(repetido, "Codigo"));
            Assert.Equal("E04", Valor(protocoloDesconhecido, "Codigo"));
            Assert.Equal("3", Valor(protocoloDesconhecido, "Situacao"));
            Assert.Equal("E08", Valor(segundoCancelamento, "Codigo"));
        }

        [Fact]
        public void NovoPadraoRespRetiraOInvolucroDaResposta()
        {
            // This CNPJ selects its own entry in complementos.txt, the one that turns on the
            // setting this test checks.
            String resposta = Envia(Lote("11111111000111", "1"));

            String log = System.IO.File.ReadAllText("nfsecomum.log");
            // Only the text after the last marker in the log is checked. If the marker is missing,
            // LastIndexOf returns -1 and Substring throws.
            String retirada = log.Substring(log.LastIndexOf("RESPOSTA RETIRANDO CARACTERES"));
            Assert.NotEmpty(Valor(resposta, "Protocolo"));
            Assert.DoesNotContain("RecepcionarLoteRpsResponse", retirada);
            Assert.Contains("<Protocolo>", retirada);
        }

        [Fact]
        public void AliquotaDecimaisDefineAsCasasDaAliquota()
        {
            // Each CNPJ selects a different decimal setting. The first expects four places
            // ("2.0000"); the second's setting is not numeric, so the expected value falls back to
            // two places ("2.00").
            Envia(Lote("22222222000122", "1"));
            String quatroCasas = UltimaMensagem().GetElementsByTagName("Aliquota")[0].InnerText;
            Envia(Lote("33333333000133", "1"));
            String naoNumerico = UltimaMensagem().GetElementsByTagName("Aliquota")[0].InnerText;

            Assert.Equal("2.0000", quatroCasas);
            Assert.Equal("2.00", naoNumerico);
        }

        [Fact]
        public void LayoutCanoasRSAssinaOIdDoCancelamentoComONumeroSemAno()
        {
            Envia(Lote("44444444000144", "1"));

            // For this layout the id and the signed reference use the number without its first
            // four digits and leading zeros, so 202600000002 becomes 2 in Id, Numero and the
            // Reference URI.
            String resposta = Cancela("44444444000144", "1", "202600000002");

            XmlElement pedido = (XmlElement)UltimaMensagem().GetElementsByTagName("InfPedidoCancelamento")[0];
            Assert.Equal("cancelamento:2", pedido.GetAttribute("Id"));
            Assert.Equal("2", pedido.GetElementsByTagName("Numero")[0].InnerText);
            Assert.Equal(new[] { "#cancelamento:2" }, Referencias());
            Assert.NotEmpty(Valor(resposta, "DataHora"));
        }

        [Fact]
        public void ItemListaEUfDesconhecidosTemValorPadrao()
        {
            // Only the dotted form is recognised: "17.01" maps to Item1701, while "1701" falls
            // back to Item0101. The UF match ignores case, and an unknown UF falls back to DF.
            Assert.Equal(nfse_infisc_v4_rtc.tsItemListaServico.Item1701, conversor.RetornItemLista("17.01"));
            Assert.Equal(nfse_infisc_v4_rtc.tsItemListaServico.Item0101, conversor.RetornItemLista("1701"));
            Assert.Equal(nfse_infisc_v4_rtc.tsUf.RS, conversor.SelecionaUF("rs"));
            Assert.Equal(nfse_infisc_v4_rtc.tsUf.DF, conversor.SelecionaUF("XX"));
        }

        [Fact]
        public void IbscbsChegaComOsCodigosMapeados()
        {
            BeltaroEnviarLoteRpsEnvio envio = Lote(CNPJ, "800");
            nfsetipos.TCRTCInfoIBSCBS ibscbs = new nfsetipos.TCRTCInfoIBSCBS();
            ibscbs.indFinal = "1";
            ibscbs.tpOper = "9";
            ibscbs.tpEnteGov = "2";
            ibscbs.indDest = "7";
            ibscbs.gRefNFSe = new nfsetipos.TCRTCInfoRefNFSe();
            ibscbs.gRefNFSe.refNFSe = new List<String> { "123" };
            ibscbs.valores = new nfsetipos.TCRTCInfoValoresIBSCBS();
            // The group is set only on the second RPS; the first keeps what lote.xml gives it.
            envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[1].InfDeclaracaoPrestacaoServico.IBSCBS = ibscbs;

            Envia(envio);

            XmlNodeList grupos = UltimaMensagem().GetElementsByTagName("IBSCBS");
            // Expected output for the first RPS, whose group the test does not touch.
            Assert.Equal("<finNFSe>0</finNFSe><indFinal>0</indFinal><cIndOp>100301</cIndOp><tpOper>1</tpOper><tpEnteGov>4</tpEnteGov><indDest>0</indDest><valores><trib><gIBSCBS><CST>000</CST><cClassTrib>000001</cClassTrib></gIBSCBS></trib></valores>", grupos[0].InnerXml);
            // Expected output for the second RPS: indFinal and tpEnteGov keep their values, tpOper
            // 9 is sent as 5 and indDest 7 as 1, gRefNFSe follows tpOper, and the empty valores
            // group is left out.
            Assert.Equal("<finNFSe>0</finNFSe><indFinal>1</indFinal><tpOper>5</tpOper><gRefNFSe><refNFSe>123</refNFSe></gRefNFSe><tpEnteGov>2</tpEnteGov><indDest>1</indDest>", grupos[1].InnerXml);
        }

        [Fact]
        public void ConversoresRespondemE99AUmaRespostaIlegivel()
        {
            // The send converter is private, so it is called through reflection. The consult and
            // cancel converters are public and take null as their second argument. The batch-query
            // input is well-formed XML but not a service reply, and it still counts as unreadable.
            String[] respostas =
            {
                (String)typeof(plugins.plugin_infisc_v4_rtc).GetMethod("ConverteEnviarLoteRpsResposta", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(conversor, new object[] { "resposta ilegível" }),
                conversor.ConverteConsultarLoteRpsResposta("<Resposta><Numero>1</Numero></Resposta>", null),
                conversor.ConverteConsultarNfseRpsResposta("resposta ilegível", null),
                conversor.ConverteConsultarNfseResposta("resposta ilegível", null),
                conversor.ConverteCancelarNfseResposta("resposta ilegível", null),
            };

            foreach (String resposta in respostas)
            {
                // Each converter turns input it cannot read into a reply carrying the E99 code
                // rather than throwing.
                Assert.Equal("E99", Valor(resposta, "Codigo"));
            }
        }

        [Fact]
        public void ConsultarNfseConverteSoapFault()
        {
            String fault = "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body><soap:Fault><soap:Code><soap:Value>soap:Receiver</soap:Value></soap:Code><soap:Reason><soap:Text>Falha interna</soap:Text></soap:Reason><soap:Detail>Tente mais tarde</soap:Detail></soap:Fault></soap:Body></soap:Envelope>";

            // Maps the SOAP 1.2 fault fields: Code/Value becomes Codigo, Reason/Text becomes
            // Mensagem, and Detail becomes Correcao.
            String resposta = conversor.ConverteConsultarNfseResposta(fault, null);

            Assert.Equal("soap:Receiver", Valor(resposta, "Codigo"));
            Assert.Equal("Falha interna", Valor(resposta, "Mensagem"));
            Assert.Equal("Tente mais tarde", Valor(resposta, "Correcao"));
        }
    }
}
