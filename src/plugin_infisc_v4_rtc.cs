/*
 * Acts as a plugin that turns the caller's generic NFS-e request objects into the web service's
 * own serializable types, sends them as SOAP 1.1 requests and rewrites each reply into the
 * caller's response XML. Each public operation runs one pipeline: a Converte...Envio method copies
 * the fields, XmlSerializer writes them to a memory stream, string replacements drop the
 * declaration, the XML is reloaded into an XmlDocument and signed when a certificate is given,
 * wrapped with the CABECALHO header, posted by Transmite and parsed by the matching
 * Converte...Resposta method. The synchronous send chains a batch send with repeated lot queries,
 * keeping the returned protocol in the protocolo field. Per-provider settings, looked up by
 * CPF/CNPJ, change reply unwrapping, Aliquota rounding and how cancellations are signed.
 */
using nfsecomum;
using nfsetipos;
using System;
using System.Net;
using System.Xml;

///<summary>
///Plugin genérico para emissão de NFSe no Padrão Nacional do municípios conveniados com a INFISC
/// Publicado em: 09/01/2026
///</summary>

namespace plugins
{
	///<summary>Classe de plugin para emissão de nfse da INFISC no padrão Nacional</summary>
    public class plugin_infisc_v4_rtc : IPluginSolucao
    {
        /// <summary>
        /// Returned by Versao to the host. VERSAO, by contrast, is only written into the log lines
        /// at the start of each operation.
        /// </summary>
        private const string VERSAONOVA = "1";
        private const string VERSAO = "v1 09/01/2026";
        private const string NAMESPACE = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// Placed verbatim inside nfseCabecMsg of every SOAP envelope this class builds. Its data
        /// version 2.03 matches the versao attribute that ConverteEnviarLoteRpsEnvio sets on
        /// LoteRps, so a change to one should be mirrored in the other.
        /// </summary>
        private String CABECALHO = "<cabecalho versao=\"2.03\"><versaoDados>2.03</versaoDados></cabecalho>";
        /// <summary>
        /// Set by BeltaroEnviarLoteRpsSincrono from the send reply and copied into the follow-up
        /// lot query. It lives on the instance, so each synchronous send on the same object
        /// replaces the value left by the one before.
        /// </summary>
        private String protocolo;

        public void Versao(ref String versao)
        {
            // Hands back the fixed VERSAONOVA text through the ref parameter and ignores whatever
            // value came in.
            versao = VERSAONOVA;
        }

        public void RetornaURLs(ref String producao, ref String homologacao)
        {
            // Both endpoints are fixed strings. The operations below take their target as a url
            // parameter and never read these values themselves.
            producao = "https://nfse.santiago.rs.gov.br/services/nfse/ws/Servicos";
            homologacao = "https://santiago-homol.infisc.com.br/services/nfse/ws/Servicos";
        }

        /// <summary>
        /// Used as the server-certificate callback for HTTPS calls. It accepts the server
        /// certificate only when the TLS stack reported no policy error at all, so a name mismatch,
        /// an untrusted chain or an unavailable certificate each make the request fail.
        /// </summary>
        private static bool ValidaCertificado(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // The subject name is logged before the decision so a rejected handshake can be traced
            // in the log.
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        //##############

       // ENVIAR LOTE DE RPS - POST
        public void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio,
            String url,
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
            ref String resposta)
        {
            // Sends a batch of RPS. The flow is convert, serialize, clean the text, sign, wrap in
            // SOAP, post, then normalize the reply into an EnviarLoteRpsResposta string returned
            // through resposta.
            Log.WriteLine("plugin_infisc_v4_rtc BeltaroEnviarLoteRps " + VERSAO);

            nfse_infisc_v4_rtc.EnviarLoteRpsEnvio oEnvio = ConverteEnviarLoteRpsEnvio(envio);
            // 512000 is only the starting capacity. MemoryStream grows past it, so larger batches
            // still serialize.
            System.IO.Stream memStream = new System.IO.MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(nfse_infisc_v4_rtc.EnviarLoteRpsEnvio));
            serializer.Serialize(memStream, oEnvio);
            // The serializer leaves the position at the end of the stream. Without rewinding, the
            // Read below would copy nothing and the byte array would stay zero-filled.
            memStream.Seek(0, System.IO.SeekOrigin.Begin);
            Byte[] bytes = new Byte[memStream.Length];
            // A single Read is enough because a MemoryStream returns all requested bytes at once.
            // The int cast limits the payload to about 2 GB.
            memStream.Read(bytes, 0, (int)memStream.Length);
            String orig = System.Text.Encoding.UTF8.GetString(bytes);
            // The serialized text is embedded inside the SOAP body, where an XML declaration may
            // not appear. Removing it here also keeps the declaration out of OuterXml after
            // LoadXml, since XmlDocument keeps a declaration node and writes it back out.
            orig = orig.Replace("<?xml version=\"1.0\"?>", "");
            // The serializer can emit the xsd and xsi namespace declarations in either order, so
            // both orderings are rewritten to the same root that also declares the nfse prefix. If
            // the root text matches neither form, it is left as it is.
            orig = orig.Replace("<EnviarLoteRpsEnvio xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">", "<EnviarLoteRpsEnvio xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:nfse=\"http://nfse.abrasf.org.br\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            orig = orig.Replace("<EnviarLoteRpsEnvio xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<EnviarLoteRpsEnvio xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:nfse=\"http://nfse.abrasf.org.br\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            Log.WriteLine("ENVIO convertido\r\n" + orig);

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // Signing works on the DOM, so the text is parsed again. A parse failure here is not
            // caught and leaves the method with an exception.
            xmlDoc.LoadXml(orig);

            // With no certificate the request is still built and sent, just without signatures.
            if (certificado != null)
            {
                Log.WriteLine("certificado versao:" + certificado.Version);
                Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());
                // Each InfDeclaracaoPrestacaoServico is signed before LoteRps. The lot contains
                // the declarations, so signing them after the lot would change content that the
                // lot signature was already computed over.
                AssinadorXml.AssinaXML(certificado, "InfDeclaracaoPrestacaoServico", "Id", null, ref xmlDoc);
                AssinadorXml.AssinaXML(certificado, "LoteRps", "Id", null, ref xmlDoc);
            }

            // The signed DOM is turned back into text. The declaration was removed before loading,
            // so OuterXml has none either.
            orig = xmlDoc.OuterXml;
            Log.WriteLine("ENVIO assinado\r\n" + orig);

            // ServicePointManager's callback is process-wide, so once an HTTPS call runs here the
            // check stays in force for later requests in the same process. This test is
            // case-sensitive, unlike the one in Transmite.
            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            }

            // The envelope is built by plain concatenation. The signed XML goes in as real child
            // elements of nfseDadosMsg, not as escaped text, and elements inside it that declare
            // no namespace of their own fall under the envelope's default namespace.
            string soap = "<soapenv:Envelope xmlns=\"http://nfse.abrasf.org.br\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Header/><soapenv:Body><RecepcionarLoteRpsRequest><nfseCabecMsg>" + CABECALHO + "</nfseCabecMsg><nfseDadosMsg>" + orig + "</nfseDadosMsg></RecepcionarLoteRpsRequest></soapenv:Body></soapenv:Envelope>";
            Log.WriteLine("Envelope SOAP: " + soap);

            string resp = Transmite(url, certificado, "RecepcionarLoteRps", soap);
            Log.WriteLine("RESPOSTA\r\n" + resp);

            // The novoPadraoResp setting is looked up by the batch provider document and compared
            // case-insensitively with "sim". When set, the reply carries the answer as escaped
            // text inside RecepcionarLoteRpsResponse; unescaping &lt; and &gt; turns it back into
            // markup.
            if (Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "novoPadraoResp").ToLower().Equals("sim"))
            {
                resp = resp.Replace("&lt;", "<").Replace("&gt;", ">");
                // The wrapper and the embedded declaration are removed only on an exact text
                // match, including the namespace and the declaration attributes. If the wrapper
                // differs by any character it stays in place.
                resp = resp.Replace("<RecepcionarLoteRpsResponse xmlns=\"http://nfse.abrasf.org.br\"><?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", "");
                resp = resp.Replace("</RecepcionarLoteRpsResponse>", "");
                Log.WriteLine("RESPOSTA RETIRANDO CARACTERES\r\n" + resp);
            }
            else
            {
                // Removes the ns2: prefix text wherever it appears, in tags and in text content
                // alike, so later lookups see bare element names.
                resp = resp.Replace("ns2:", "");
                Log.WriteLine("RESPOSTA RETIRANDO CARACTERES\r\n" + resp);
            }

            // Converts whatever text is left into the caller's response format. That conversion
            // catches its own exceptions and returns an E99 message instead.
            resposta = ConverteEnviarLoteRpsResposta(resp);
        }

        /// <summary>
        /// Sends a batch and then polls the lot query until it reports Situacao 4 or the attempts
        /// run out. resposta ends up holding either the send reply, when no protocol came back, or
        /// the last query reply.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio,
            String url,
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
            int tentativas,
            int intervalo,
            ref String resposta)
        {
            // resposta now holds the normalized send reply. That reply is always one of the fixed
            // XML shapes built by ConverteEnviarLoteRpsResposta, so it can be parsed below.
            BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);

            System.Xml.XmlDocument xmlResp = new System.Xml.XmlDocument();
            xmlResp.LoadXml(resposta);
            // The lookup matches the local name in any namespace. It finds Protocolo only on the
            // success shape of the send reply.
            System.Xml.XmlNodeList listProtocolo = xmlResp.GetElementsByTagName("Protocolo", "*");
            // Without a Protocolo the send failed, and its reply is the answer.
            if (listProtocolo.Count == 0)
                return;
            // The first Protocolo is kept in the instance field and reused by the query built
            // below.
            protocolo = listProtocolo[0].InnerText;

            BeltaroConsultarLoteRpsEnvio consulta = new BeltaroConsultarLoteRpsEnvio();
            consulta.ConsultarLoteRpsEnvio = new ConsultarLoteRpsEnvio();
            consulta.ConsultarLoteRpsEnvio.Prestador = new tcIdentificacaoPrestador();
            // The query reuses the provider CPF/CNPJ object and the municipal registration of the
            // batch just sent, so the lot is looked up under the same provider.
            consulta.ConsultarLoteRpsEnvio.Prestador.CpfCnpj = envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj;
            consulta.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal = envio.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            consulta.ConsultarLoteRpsEnvio.Protocolo = protocolo;

            // The sleep comes before each query, including the first, and Thread.Sleep takes
            // milliseconds. For example, tentativas 3 and intervalo 2000 give up to three queries
            // at roughly 2, 4 and 6 seconds plus request time. Zero or a negative count makes no
            // query and keeps the send reply.
            for (int i = 0; i < tentativas; i++)
            {
                System.Threading.Thread.Sleep(intervalo);
                BeltaroConsultarLoteRps(consulta, url, certificado, ref resposta);
                // ConverteConsultarLoteRpsResposta writes exactly this text only on its success
                // branch, that is when a Numero element is found. Error replies, which carry
                // Situacao 2, 3 or 1, do not stop the loop, so it keeps querying until the
                // attempts run out.
                if (resposta.Contains("<Situacao>4</Situacao>"))
                    break;
            }
        }

       // CONSULTAR LOTE - POST

        public void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio,
            String url,
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
            ref String resposta)
        {
            // Queries a lot by protocol. It follows the same convert, serialize, sign, wrap and
            // post pipeline, and then rebuilds the reply as a ConsultarLoteRpsResposta.
            Log.WriteLine("plugin_infisc_v4_rtc BeltaroConsultarLoteRps " + VERSAO);

            // The converter reads the provider and protocol from the nested ConsultarLoteRpsEnvio
            // of the wrapper passed in.
            nfse_infisc_v4_rtc.ConsultarLoteRpsEnvio oEnvio = ConverteConsultarLoteRpsEnvio(envio);
            System.IO.Stream memStream = new System.IO.MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(nfse_infisc_v4_rtc.ConsultarLoteRpsEnvio));
            serializer.Serialize(memStream, oEnvio);
            memStream.Seek(0, System.IO.SeekOrigin.Begin);
            Byte[] bytes = new Byte[memStream.Length];
            memStream.Read(bytes, 0, (int)memStream.Length);
            String orig = System.Text.Encoding.UTF8.GetString(bytes);
            // Here the text is logged while it still has its declaration, which is removed on the
            // next step.
            Log.WriteLine("ENVIO convertido\r\n" + orig);

            // As in the send, the declaration must go before LoadXml; otherwise OuterXml would
            // write it back into the middle of the SOAP body.
            orig = orig.Replace("<?xml version=\"1.0\"?>", "");

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(orig);

            if (certificado != null)
            {
                Log.WriteLine("certificado versao:" + certificado.Version);
                Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());
                // Only the Protocolo element is handed to the signer, with no Id attribute name.
                AssinadorXml.AssinaXML(certificado, "Protocolo", null, null, ref xmlDoc);
            }

            orig = xmlDoc.OuterXml;
            Log.WriteLine("CONSULTA assinado\r\n" + orig);

            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            }

            // Same envelope layout as the send, with ConsultarLoteRpsRequest as the body element.
            string soap = "<soapenv:Envelope xmlns=\"http://nfse.abrasf.org.br\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Header/><soapenv:Body><ConsultarLoteRpsRequest><nfseCabecMsg>" + CABECALHO + "</nfseCabecMsg><nfseDadosMsg>" + orig + "</nfseDadosMsg></ConsultarLoteRpsRequest></soapenv:Body></soapenv:Envelope>";
            Log.WriteLine("Envelope SOAP: " + soap);

            string resp = Transmite(url, certificado, "ConsultarLoteRps", soap);
            Log.WriteLine("RESPOSTA\r\n" + resp);

            // The reply text is rebuilt into the caller's lot-query format. Failures inside the
            // converter come back as Situacao 1 with an E99 message.
            resposta = ConverteConsultarLoteRpsResposta(resp, envio);

        }

       // ########



        public void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio,
            String url,
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
            ref String resposta)
        {
            // Queries one NFS-e by its RPS identification. It uses the same pipeline, signs the
            // Prestador element and posts ConsultarNfsePorRpsRequest.
            Log.WriteLine("plugin_infisc_v4_rtc BeltaroConsultarNfseRps " + VERSAO);

            // Only the inner ConsultarNfseRpsEnvio is passed on. The converter copies the provider
            // and the RPS number, series and type.
            nfse_infisc_v4_rtc.ConsultarNfseRpsEnvio oEnvio = ConverteConsultarNfseRpsEnvio(envio.ConsultarNfseRpsEnvio);
            System.IO.Stream memStream = new System.IO.MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(nfse_infisc_v4_rtc.ConsultarNfseRpsEnvio));
            serializer.Serialize(memStream, oEnvio);
            memStream.Seek(0, System.IO.SeekOrigin.Begin);
            Byte[] bytes = new Byte[memStream.Length];
            memStream.Read(bytes, 0, (int)memStream.Length);
            String orig = System.Text.Encoding.UTF8.GetString(bytes);
            Log.WriteLine("ENVIO convertido\r\n" + orig);

            // The declaration is removed so that the serialized payload can sit inside
            // nfseDadosMsg.
            orig = orig.Replace("<?xml version=\"1.0\"?>", "");

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(orig);

            if (certificado != null)
            {
                Log.WriteLine("certificado versao:" + certificado.Version);
                Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());
                // The signature is made over Prestador, without an Id attribute name.
                AssinadorXml.AssinaXML(certificado, "Prestador", null, null, ref xmlDoc);
            }

            orig = xmlDoc.OuterXml;
            Log.WriteLine("CONSULTA RPS assinado\r\n" + orig);

            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            }

            // The body element ConsultarNfsePorRpsRequest selects the operation on the server
            // side, because Transmite sends an empty SOAPAction.
            string soap = "<soapenv:Envelope xmlns=\"http://nfse.abrasf.org.br\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Header/><soapenv:Body><ConsultarNfsePorRpsRequest><nfseCabecMsg>" + CABECALHO + "</nfseCabecMsg><nfseDadosMsg>" + orig + "</nfseDadosMsg></ConsultarNfsePorRpsRequest></soapenv:Body></soapenv:Envelope>";
            Log.WriteLine("Envelope SOAP: " + soap);

            string resp = Transmite(url, certificado, "ConsultarNfsePorRps", soap);
            Log.WriteLine("RESPOSTA\r\n" + resp);

            // The reply becomes a ConsultarNfseRpsResposta carrying either one CompNfse or a
            // ListaMensagemRetorno.
            resposta = ConverteConsultarNfseRpsResposta(resp, envio);

        }

        /// <summary>
        /// Queries NFS-e by a number range. It uses the same pipeline, signs the Pagina element and
        /// posts ConsultarNfseFaixaRequest.
        /// </summary>
        public void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio,
            String url,
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
            ref String resposta)
        {
            Log.WriteLine("plugin_infisc_v4_rtc BeltaroConsultarNfse " + VERSAO);

            // The range numbers are passed through retornaNumeroNfse in the converter before they
            // are serialized.
            nfse_infisc_v4_rtc.ConsultarNfseFaixaEnvio oEnvio = ConverteConsultarNfseEnvio(envio.ConsultarNfseFaixaEnvio);
            System.IO.Stream memStream = new System.IO.MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(nfse_infisc_v4_rtc.ConsultarNfseFaixaEnvio));
            serializer.Serialize(memStream, oEnvio);
            memStream.Seek(0, System.IO.SeekOrigin.Begin);
            Byte[] bytes = new Byte[memStream.Length];
            memStream.Read(bytes, 0, (int)memStream.Length);
            String orig = System.Text.Encoding.UTF8.GetString(bytes);
            Log.WriteLine("ENVIO convertido\r\n" + orig);

            // The declaration is removed here for the same reason as in the other operations.
            orig = orig.Replace("<?xml version=\"1.0\"?>", "");

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(orig);

            if (certificado != null)
            {
                Log.WriteLine("certificado versao:" + certificado.Version);
                Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());
                // Pagina is the element given to the signer for range queries.
                AssinadorXml.AssinaXML(certificado, "Pagina", null, null, ref xmlDoc);
            }

            orig = xmlDoc.OuterXml;
            Log.WriteLine("CONSULTA NFS-e assinado\r\n" + orig);

            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            }

            // ConsultarNfseFaixaRequest in the body tells the server which operation is meant.
            string soap = "<soapenv:Envelope xmlns=\"http://nfse.abrasf.org.br\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Header/><soapenv:Body><ConsultarNfseFaixaRequest><nfseCabecMsg>" + CABECALHO + "</nfseCabecMsg><nfseDadosMsg>" + orig + "</nfseDadosMsg></ConsultarNfseFaixaRequest></soapenv:Body></soapenv:Envelope>";
            Log.WriteLine("Envelope SOAP: " + soap);

            string resp = Transmite(url, certificado, "ConsultarNfseFaixa", soap);
            Log.WriteLine("RESPOSTA\r\n" + resp);

            // The reply becomes a ConsultarNfseFaixaResposta. Only the first NFS-e found in the
            // reply is reported.
            resposta = ConverteConsultarNfseResposta(resp, envio);

        }

        /// <summary>
        /// Cancels an NFS-e. The layoutCanoasRS setting decides whether the cancellation carries an
        /// Id and whether the signature refers to that Id.
        /// </summary>
        public void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio,
            String url,
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
            ref String resposta)
        {
            Log.WriteLine("plugin_infisc_v4_rtc BeltaroCancelarNfse " + VERSAO);
            // The setting is looked up by the CPF/CNPJ of the invoice being cancelled.
            // ConverteCancelarNfseEnvio reads the same key again, and both reads must agree so
            // that the Id written there is the one signed here.
            string layout = Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item, "layoutCanoasRS");
            nfse_infisc_v4_rtc.CancelarNfseEnvio oEnvio = ConverteCancelarNfseEnvio(envio.CancelarNfseEnvio);
            System.IO.Stream memStream = new System.IO.MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(nfse_infisc_v4_rtc.CancelarNfseEnvio));
            serializer.Serialize(memStream, oEnvio);
            memStream.Seek(0, System.IO.SeekOrigin.Begin);
            Byte[] bytes = new Byte[memStream.Length];
            memStream.Read(bytes, 0, (int)memStream.Length);
            String orig = System.Text.Encoding.UTF8.GetString(bytes);
            Log.WriteLine("ENVIO convertido\r\n" + orig);

            orig = orig.Replace("<?xml version=\"1.0\"?>", "");

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(orig);

            if (certificado != null)
            {
                // When the setting is "sim" in any letter case, the signer is given the Id
                // attribute name, which ConverteCancelarNfseEnvio filled with "cancelamento:" plus
                // the number. Otherwise no Id attribute name is passed.
                if (layout.Equals("sim", StringComparison.OrdinalIgnoreCase))
                    AssinadorXml.AssinaXML(certificado, "InfPedidoCancelamento", "Id", null, ref xmlDoc);
                else
                    AssinadorXml.AssinaXML(certificado, "InfPedidoCancelamento", null, null, ref xmlDoc);

                // orig is refreshed only after signing. Without a certificate it keeps the
                // serialized text minus the declaration, which has the same content.
                orig = xmlDoc.OuterXml;
            }

            Log.WriteLine("ENVIO assinado\r\n" + orig);

            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            }

            // The envelope wraps the cancellation in CancelarNfseRequest with the same header as
            // the other calls.
            string soap = "<soapenv:Envelope xmlns=\"http://nfse.abrasf.org.br\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Header/><soapenv:Body><CancelarNfseRequest><nfseCabecMsg>" + CABECALHO + "</nfseCabecMsg><nfseDadosMsg>" + orig + "</nfseDadosMsg></CancelarNfseRequest></soapenv:Body></soapenv:Envelope>";
            Log.WriteLine("Envelope SOAP: " + soap);

            string resp = Transmite(url, certificado, "CancelarNfse", soap);
            Log.WriteLine("RESPOSTA\r\n" + resp);

            // The caller's request object is passed on because a successful reply is rebuilt from
            // the request data and not from the server reply.
            resposta = ConverteCancelarNfseResposta(resp, envio);
        }



        //##################################################################

       // Converte Dados Enviar Rps
        private nfse_infisc_v4_rtc.EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(BeltaroEnviarLoteRpsEnvio orig)
        {
            //#################################################################################
            nfse_infisc_v4_rtc.EnviarLoteRpsEnvio dest = new nfse_infisc_v4_rtc.EnviarLoteRpsEnvio();
            // Builds the service-side batch by copying the caller's batch field by field. One
            // declaration is created per QuantidadeRps, and each declaration gets its RPS, service
            // values, IBS/CBS block, provider, taker and optional intermediary.
            dest.LoteRps = new nfse_infisc_v4_rtc.tcLoteRps();
            dest.LoteRps.Id = orig.EnviarLoteRpsEnvio.LoteRps.Id;
            // The batch version is fixed at 2.03 to match CABECALHO.
            dest.LoteRps.versao = "2.03";
            dest.LoteRps.NumeroLote = orig.EnviarLoteRpsEnvio.LoteRps.NumeroLote;
            dest.LoteRps.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();

            // Only Cpf is checked. Any other ItemElementName is written as Cnpj, and the document
            // text is copied unchanged either way.
            if (orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.ItemElementName == ItemChoiceType.Cpf)
            {
                dest.LoteRps.CpfCnpj.ItemElementName = nfse_infisc_v4_rtc.ItemChoiceType.Cpf;
                dest.LoteRps.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;
            }
            else
            {
                dest.LoteRps.CpfCnpj.ItemElementName = nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
                dest.LoteRps.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;
            }

            dest.LoteRps.InscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            dest.LoteRps.QuantidadeRps = orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps;
            // The array is sized by QuantidadeRps rather than by the source list length.
            // QuantidadeRps must therefore not exceed the source ListaRps count, or the indexing
            // below throws; a smaller count drops the trailing RPS.
            dest.LoteRps.ListaRps = new nfse_infisc_v4_rtc.tcDeclaracaoPrestacaoServico[dest.LoteRps.QuantidadeRps];
            nfse_infisc_v4_rtc.tcInfDeclaracaoPrestacaoServico destdds;

            for (int i = 0; i < dest.LoteRps.QuantidadeRps; i++)
            {
                dest.LoteRps.ListaRps[i] = new nfse_infisc_v4_rtc.tcDeclaracaoPrestacaoServico();
                dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico = new nfse_infisc_v4_rtc.tcInfDeclaracaoPrestacaoServico();
                destdds = dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                // Each declaration keeps its own Id, which the InfDeclaracaoPrestacaoServico
                // signature references.
                destdds.Id = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Id;

                // Alias for the source declaration. The Rps alias below reaches the same object
                // through the full path.
                nfsetipos.tcInfDeclaracaoPrestacaoServico origidds = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                destdds.Rps = new nfse_infisc_v4_rtc.tcInfRps();
                nfse_infisc_v4_rtc.tcInfRps destrps = destdds.Rps;
                nfsetipos.tcInfRps origrps = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps;

                destdds.Servico = new nfse_infisc_v4_rtc.tcDadosServico();
                nfse_infisc_v4_rtc.tcDadosServico destserv = destdds.Servico;
                nfsetipos.tcDadosServico origserv = origidds.Servico;

                // The RPS Id is copied as it is, so any signature reference that relies on it sees
                // the caller's value.
                destrps.Id = origrps.Id;
                destrps.IdentificacaoRps = new nfse_infisc_v4_rtc.tcIdentificacaoRps();
                destrps.IdentificacaoRps.Numero = origrps.IdentificacaoRps.Numero;
                destrps.IdentificacaoRps.Serie = origrps.IdentificacaoRps.Serie;
                destrps.IdentificacaoRps.Tipo = origrps.IdentificacaoRps.Tipo;
                destrps.DataEmissao = origrps.DataEmissao;

                destdds.Competencia = origidds.Competencia;
                // Each optional value travels with its Specified flag. XmlSerializer writes an
                // optional value-type element only when its XxxSpecified property is true.
                destdds.RegimeEspecialTributacaoSpecified = origidds.RegimeEspecialTributacaoSpecified;
                destdds.RegimeEspecialTributacao = origidds.RegimeEspecialTributacao;
                destdds.OptanteSimplesNacional = origidds.OptanteSimplesNacional;
                destdds.IncentivoFiscal = origidds.IncentivoFiscal;

                destrps.Status = origrps.Status;

                // RpsSubstituido is built only when the source has one. Otherwise it stays null
                // and the serializer writes no element for it.
                if (origrps.RpsSubstituido != null)
                {
                    destrps.RpsSubstituido = new nfse_infisc_v4_rtc.tcIdentificacaoRps();
                    destrps.RpsSubstituido.Numero = origrps.RpsSubstituido.Numero;
                    destrps.RpsSubstituido.Serie = origrps.RpsSubstituido.Serie;
                    destrps.RpsSubstituido.Tipo = origrps.RpsSubstituido.Tipo;
                }

                destserv.Valores = new nfse_infisc_v4_rtc.tcValoresDeclaracaoServico();
                nfse_infisc_v4_rtc.tcValoresDeclaracaoServico destvaldecserv = destserv.Valores;
                nfsetipos.tcValoresDeclaracaoServico origvaldecserv = origserv.Valores;

                destvaldecserv.ValorServicos = origvaldecserv.ValorServicos;
                destvaldecserv.ValorDeducoes = origvaldecserv.ValorDeducoes;
                // The deduction and retention values keep the caller's Specified flags, so an
                // unflagged value is not written even if it is non-zero.
                destvaldecserv.ValorDeducoesSpecified = origvaldecserv.ValorDeducoesSpecified;
                destvaldecserv.ValorPis = origvaldecserv.ValorPis;
                destvaldecserv.ValorPisSpecified = origvaldecserv.ValorPisSpecified;
                destvaldecserv.ValorCofins = origvaldecserv.ValorCofins;
                destvaldecserv.ValorCofinsSpecified = origvaldecserv.ValorCofinsSpecified;
                destvaldecserv.ValorInss = origvaldecserv.ValorInss;
                destvaldecserv.ValorInssSpecified = origvaldecserv.ValorInssSpecified;
                destvaldecserv.ValorIr = origvaldecserv.ValorIr;
                destvaldecserv.ValorIrSpecified = origvaldecserv.ValorIrSpecified;
                destvaldecserv.ValorCsll = origvaldecserv.ValorCsll;
                destvaldecserv.ValorCsllSpecified = origvaldecserv.ValorCsllSpecified;
                destvaldecserv.OutrasRetencoes = origvaldecserv.OutrasRetencoes;
                destvaldecserv.OutrasRetencoesSpecified = origvaldecserv.OutrasRetencoesSpecified;
                // ValorIss is rounded to two decimals by formatting and parsing back. Both steps
                // use the current culture, so the decimal separator does not matter. For example,
                // 12.345 becomes "12.35" and then 12.35.
                destvaldecserv.ValorIss = decimal.Parse(origvaldecserv.ValorIss.ToString("########0.00"));
                destvaldecserv.ValorIssSpecified = origvaldecserv.ValorIssSpecified;

                // TAG VALOR COM DECIMAIS CONFIGURÁVEL
                try
                {
                    // AliquotaDecimais is a per-provider setting giving the decimal places of
                    // Aliquota. An empty value falls back to two decimal places.
                    string decimais = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "AliquotaDecimais");
                    if (decimais != "")
                    {
                        // decimal keeps its scale after Parse, so the chosen places reach the XML.
                        // For example, with the setting "4", an Aliquota of 2.5 formats as
                        // "2.5000", parses to 2.5000 and is written with four decimals.
                        destvaldecserv.Aliquota = decimal.Parse(origvaldecserv.Aliquota.ToString("N" + decimais));
                    }
                    else
                    {
                        // With no setting, Aliquota follows the same two-decimal round trip as
                        // ValorIss, so 3.456 becomes 3.46.
                        destvaldecserv.Aliquota = decimal.Parse(origvaldecserv.Aliquota.ToString("########0.00"));
                    }

                }
                catch (Exception ex)
                {
                    // When the setting is not numeric, the format call throws. Aliquota then takes
                    // two decimal places, as when the setting is empty.
                    Log.WriteLine("Erro: " + ex.Message);
                    Log.WriteLine("É permitido apenas tipos numérico para a TAG AliquotaDecimais, não é permitido espaço ou caracteres!");
                    destvaldecserv.Aliquota = decimal.Parse(origvaldecserv.Aliquota.ToString("########0.00"));
                }
                // The Aliquota flag is still copied from the source, so a rounded value is written
                // only if the caller flagged it.
                destvaldecserv.AliquotaSpecified = origvaldecserv.AliquotaSpecified;
                destvaldecserv.DescontoIncondicionado = origvaldecserv.DescontoIncondicionado;
                destvaldecserv.DescontoIncondicionadoSpecified = origvaldecserv.DescontoIncondicionadoSpecified;
                destvaldecserv.DescontoCondicionado = origvaldecserv.DescontoCondicionado;

                // ResponsavelRetencao is written only when IssRetido is 1, and a zero is replaced
                // by 1. For example, 0 becomes 1 while 2 stays 2; for any other IssRetido the flag
                // is cleared and the element is omitted.
                destserv.IssRetido = origserv.IssRetido;
                if (destserv.IssRetido == 1)
                {
                    destserv.ResponsavelRetencaoSpecified = true;
                    destserv.ResponsavelRetencao = origserv.ResponsavelRetencao;
                    if (destserv.ResponsavelRetencao == 0)
                    {
                        destserv.ResponsavelRetencao = 1;
                    }
                }
                else
                {
                    destserv.ResponsavelRetencaoSpecified = false;
                }

                Log.WriteLine("Lista Servico: - " + origserv.ItemListaServico);
                // The text code is mapped to the enum by RetornItemLista. Text with no matching
                // branch becomes Item0101.
                destserv.ItemListaServico = RetornItemLista(origserv.ItemListaServico);

                // CodigoCnae is always flagged, so it is written even when the source value is
                // zero.
                destserv.CodigoCnaeSpecified = true;
                destserv.CodigoCnae = origserv.CodigoCnae;
                destserv.CodigoTributacaoMunicipio = origserv.CodigoTributacaoMunicipio;
                destserv.CodigoNbs = origserv.CodigoNbs;

                // Discriminacao is cut to its first 500 characters. A null description would throw
                // on Length, so the source must always supply one.
                if (origserv.Discriminacao.Length > 500)
                {
                    destserv.Discriminacao = origserv.Discriminacao.Substring(0, 500);
                }
                else
                    destserv.Discriminacao = origserv.Discriminacao;

                destserv.CodigoMunicipio = origserv.CodigoMunicipio;
                // A null or empty country code defaults to the text "1058". Any other text is
                // passed through unchanged.
                if (origserv.CodigoPais == null || origserv.CodigoPais == "")
                {
                    destserv.CodigoPais = "1058";
                }
                else
                {
                    destserv.CodigoPais = origserv.CodigoPais;
                }

                destserv.ExigibilidadeISS = origserv.ExigibilidadeISS;

                // The place of incidence always takes the service municipality code. When that
                // code is positive it is always flagged; when it is zero or less, the caller's
                // flag decides, so a flagged zero is written as zero.
                destserv.MunicipioIncidencia = origserv.CodigoMunicipio;

                if (origserv.CodigoMunicipio > 0)
                {
                    destserv.MunicipioIncidenciaSpecified = true;
                }
                else
                {
                    destserv.MunicipioIncidenciaSpecified = origserv.MunicipioIncidenciaSpecified;
                    
                }


                destserv.NumeroProcesso = origserv.NumeroProcesso;
                // The current IBSCBS value of the new service object is passed in and comes back
                // unchanged when the source declaration has no IBSCBS block.
                destserv.IBSCBS = MontaIBSCBS(origidds, destserv.IBSCBS);

                destdds.Prestador = new nfse_infisc_v4_rtc.tcIdentificacaoPrestador();
                destdds.Prestador.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();
                // The provider document, and whether it is a CPF or a CNPJ, comes from the batch
                // CpfCnpj, not from each declaration.
                destdds.Prestador.CpfCnpj.ItemElementName = dest.LoteRps.CpfCnpj.ItemElementName;
                // Copying the already-converted batch values keeps the provider of every
                // declaration identical to the batch provider.
                destdds.Prestador.CpfCnpj.Item = dest.LoteRps.CpfCnpj.Item;
                // Unlike the CPF/CNPJ, the municipal registration is taken from each declaration.
                destdds.Prestador.InscricaoMunicipal = origidds.Prestador.InscricaoMunicipal;

                // ENVIA TOMADOR PARA QUALQUER SERVICO
                destdds.Tomador = new nfse_infisc_v4_rtc.tcDadosTomador();
                #region Tomador
                // When the source has no taker, Tomador stays as the empty object created above,
                // so an empty taker element is still written.
                if (origidds.Tomador != null)
                {
                    nfse_infisc_v4_rtc.tcDadosTomador destTm = destdds.Tomador;
                    nfsetipos.tcDadosTomador origTm = origidds.Tomador;

                    if (origTm.IdentificacaoTomador != null)
                    {
                        destTm.IdentificacaoTomador = new nfse_infisc_v4_rtc.tcIdentificacaoTomador();

                        if (origTm.IdentificacaoTomador.CpfCnpj != null)
                        {
                            destTm.IdentificacaoTomador.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();
                            // As elsewhere, only Cpf is tested and every other kind is written as
                            // Cnpj.
                            destTm.IdentificacaoTomador.CpfCnpj.ItemElementName =
                                (origTm.IdentificacaoTomador.CpfCnpj.ItemElementName == ItemChoiceType.Cpf)
                                    ? nfse_infisc_v4_rtc.ItemChoiceType.Cpf : nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
                            destTm.IdentificacaoTomador.CpfCnpj.Item = origTm.IdentificacaoTomador.CpfCnpj.Item;
                        }

                        destTm.IdentificacaoTomador.InscricaoMunicipal = origTm.IdentificacaoTomador.InscricaoMunicipal;
                    }

                    // RazaoSocial is copied even when the identification block is absent.
                    destTm.RazaoSocial = origTm.RazaoSocial;

                    if (origTm.Endereco != null)
                    {
                        destTm.Endereco = new nfse_infisc_v4_rtc.tcEndereco();

                        destTm.Endereco.Endereco = origTm.Endereco.Endereco;
                        destTm.Endereco.Numero = origTm.Endereco.Numero;
                        destTm.Endereco.Complemento = origTm.Endereco.Complemento;
                        destTm.Endereco.Bairro = origTm.Endereco.Bairro;

                        // The caller's municipality flag is kept even when the code is replaced
                        // below. The country code is written as "1058" for zero or less, otherwise
                        // zero-padded to four digits, so 249 becomes "0249".
                        destTm.Endereco.CodigoMunicipioSpecified = origTm.Endereco.CodigoMunicipioSpecified;

                        // País (assumindo Brasil quando não informado)
                        destTm.Endereco.CodigoPais =
                            (origTm.Endereco.CodigoPais <= 0) ? "1058" : origTm.Endereco.CodigoPais.ToString("D4");

                        // The state code is matched case-insensitively by SelecionaUF, and unknown
                        // text ends as DF. A null Uf throws, so an address must always carry one.
                        destTm.Endereco.Uf = SelecionaUF(origTm.Endereco.Uf);
                        // Uf is always flagged, so it is always written. Right after it, the
                        // municipality code becomes 9999999 when CodigoPais is positive and not
                        // 1058; for example 249 gives 9999999, while 0 or 1058 keep the caller's
                        // code.
                        destTm.Endereco.UfSpecified = true;

                        // Regra para código de município IBGE
                        destTm.Endereco.CodigoMunicipio = (origTm.Endereco.CodigoPais > 0 && origTm.Endereco.CodigoPais != 1058)
                            ? 9999999
                            : origTm.Endereco.CodigoMunicipio;

                        // CEP is copied as given, with no format check.
                        destTm.Endereco.Cep = origTm.Endereco.Cep;
                    }

                    if (origTm.Contato != null)
                    {
                        // Contact details are copied only when the source has a Contato block.
                        destTm.Contato = new nfse_infisc_v4_rtc.tcContato();
                        destTm.Contato.Telefone = origTm.Contato.Telefone;
                        destTm.Contato.Email = origTm.Contato.Email;
                    }
                }

                #endregion Tomador            

                //Monta Intermediario
                if (origidds.Intermediario != null)
                {
                    // These log lines only trace progress through the intermediary block. The
                    // intermediary's CpfCnpj must be present, as it is read without a null check.
                    Log.WriteLine("chegou aqui");
                    destdds.Intermediario = new nfse_infisc_v4_rtc.tcDadosIntermediario();
                    destdds.Intermediario.IdentificacaoIntermediario = new nfse_infisc_v4_rtc.tcIdentificacaoIntermediario();
                    destdds.Intermediario.IdentificacaoIntermediario.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();
                    Log.WriteLine("pre cpf");
                    destdds.Intermediario.IdentificacaoIntermediario.CpfCnpj.ItemElementName = (origidds.Intermediario.IdentificacaoIntermediario.CpfCnpj.ItemElementName == ItemChoiceType.Cpf) ? nfse_infisc_v4_rtc.ItemChoiceType.Cpf : nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
                    destdds.Intermediario.IdentificacaoIntermediario.CpfCnpj.Item = origidds.Intermediario.IdentificacaoIntermediario.CpfCnpj.Item;
                    Log.WriteLine("pos cpf ");
                    destdds.Intermediario.IdentificacaoIntermediario.InscricaoMunicipal = origidds.Intermediario.IdentificacaoIntermediario.InscricaoMunicipal;
                    destdds.Intermediario.RazaoSocial = origidds.Intermediario.RazaoSocial;
                    // The intermediary's municipality is taken from the service municipality code,
                    // not from the intermediary's own source data.
                    destdds.Intermediario.CodigoMunicipio = origserv.CodigoMunicipio;

                }
            }

            // The batch is returned ready for XmlSerializer. No signature is added here; signing
            // happens after serialization.
            return dest;
        }

        //##################################################################

        // MONTA IBSCBS
        private nfse_infisc_v4_rtc.TCRTCInfoIBSCBS MontaIBSCBS(nfsetipos.tcInfDeclaracaoPrestacaoServico declaracaoOrig, nfse_infisc_v4_rtc.TCRTCInfoIBSCBS valoresDest)
        {
            // Se não vier IBSCBS na entrada, devolve o que estiver na saída e sai
            if (declaracaoOrig.IBSCBS == null)
                return valoresDest;

            // A fresh object replaces the one passed in, so no earlier values survive. The passed
            // value matters only in the early return above.
            valoresDest = new nfse_infisc_v4_rtc.TCRTCInfoIBSCBS();

            // -------- finNFSe (ENUM) ----------
            // finNFSe is always Item0 here. No source value is read for it.
            valoresDest.finNFSe = nfse_infisc_v4_rtc.TSRTCFinNFSe.Item0;
            valoresDest.indFinal = nfse_infisc_v4_rtc.TSRTCIndFinal.Item0;
            // "1" maps to Item1. "0", unknown values and null give Item0.
            valoresDest.indFinal = declaracaoOrig.IBSCBS.indFinal == "1" ? nfse_infisc_v4_rtc.TSRTCIndFinal.Item1 : nfse_infisc_v4_rtc.TSRTCIndFinal.Item0;
            // cIndOp is copied as text with no mapping.
            valoresDest.cIndOp = declaracaoOrig.IBSCBS.cIndOp;

            // tpOper always gets a value and is always flagged, so it is always written. The
            // switch maps "1" to "4" to the matching members; any other text, including null,
            // gives Item5.
            valoresDest.tpOper = nfse_infisc_v4_rtc.TSRTCTpOper.Item1;
            valoresDest.tpOperSpecified = true;

            switch (declaracaoOrig.IBSCBS.tpOper)
            {
                case "1":
                    valoresDest.tpOper = nfse_infisc_v4_rtc.TSRTCTpOper.Item1;
                    break;
                case "2":
                    valoresDest.tpOper = nfse_infisc_v4_rtc.TSRTCTpOper.Item2;
                    break;
                case "3":
                    valoresDest.tpOper = nfse_infisc_v4_rtc.TSRTCTpOper.Item3;
                    break;
                case "4":
                    valoresDest.tpOper = nfse_infisc_v4_rtc.TSRTCTpOper.Item4;
                    break;
                default:
                    valoresDest.tpOper = nfse_infisc_v4_rtc.TSRTCTpOper.Item5;
                    break;
            }


            // -------- gRefNFSe (array de string) ----------
            if (declaracaoOrig.IBSCBS.gRefNFSe != null)
            {
                // The reference keys are copied into a new array. When gRefNFSe is present, its
                // refNFSe list must not be null.
                valoresDest.gRefNFSe = declaracaoOrig.IBSCBS.gRefNFSe.refNFSe.ToArray();
            }


            // -------- tpEnteGov (string) ----------
            valoresDest.tpEnteGov = nfse_infisc_v4_rtc.TSRTCTpEnteGov.Item1;

            // "1" to "4" map directly. Unknown text and null fall to Item4, not to the Item1 set
            // just before, so for example "7" gives Item4.
            switch (declaracaoOrig.IBSCBS.tpEnteGov)
            {
                case "1":
                    valoresDest.tpEnteGov = nfse_infisc_v4_rtc.TSRTCTpEnteGov.Item1;
                    break;
                case "2":
                    valoresDest.tpEnteGov = nfse_infisc_v4_rtc.TSRTCTpEnteGov.Item2;
                    break;
                case "3":
                    valoresDest.tpEnteGov = nfse_infisc_v4_rtc.TSRTCTpEnteGov.Item3;
                    break;
                case "4":
                    valoresDest.tpEnteGov = nfse_infisc_v4_rtc.TSRTCTpEnteGov.Item4;
                    break;
                default:
                    valoresDest.tpEnteGov = nfse_infisc_v4_rtc.TSRTCTpEnteGov.Item4;
                    break;
            }

            // -------- indDest (string) ----------
            valoresDest.indDest = nfse_infisc_v4_rtc.TSRTCIndDest.Item0;

            // Only "0" gives Item0. "1", unknown text and null all give Item1, so the Item0 set
            // just before survives only for an exact "0".
            switch (declaracaoOrig.IBSCBS.indDest)
            {
                case "0":
                    valoresDest.indDest = nfse_infisc_v4_rtc.TSRTCIndDest.Item0;
                    break;
                case "1":
                    valoresDest.indDest = nfse_infisc_v4_rtc.TSRTCIndDest.Item1;
                    break;
                default:
                    valoresDest.indDest = nfse_infisc_v4_rtc.TSRTCIndDest.Item1;
                    break;
            }

            // IBSCBS.valores is read without a null check. When an IBSCBS block is present it must
            // carry valores, or the exception leaves the batch conversion and the send.
            Log.WriteLine("@aki: declaracaoOrig.valores.trib.gIBSCBS " + (declaracaoOrig.IBSCBS.valores.trib != null));
            // Valores (PRECISA ESTAR EXATAMENTE DENTRO DESTE IF)
            if (declaracaoOrig.IBSCBS.valores.trib != null &&
                declaracaoOrig.IBSCBS.valores.trib.gIBSCBS != null)
            {
                // A missing CST is only logged. The empty or null value is still copied below.
                if (string.IsNullOrEmpty(declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.CST))
                    Log.WriteLine("Tag IBSCBS.valores.trib.gIBSCBS.CST não informada!");

                // valores, trib and gIBSCBS are created together, only when the source has both
                // trib and gIBSCBS. Otherwise valores stays null and no values block is written.
                valoresDest.valores = new nfse_infisc_v4_rtc.TCRTCInfoValoresIBSCBS();
                valoresDest.valores.trib = new nfse_infisc_v4_rtc.TCRTCInfoTributosIBSCBS();
                valoresDest.valores.trib.gIBSCBS = new nfse_infisc_v4_rtc.TCRTCInfoTributosSitClas();

                valoresDest.valores.trib.gIBSCBS.CST = declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.CST;
                valoresDest.valores.trib.gIBSCBS.cClassTrib = declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.cClassTrib;
            }

            // The block returned here is stored on the service as IBSCBS by the caller of this
            // method.
            return valoresDest;
        }

        //##################################################################


        private String ConverteEnviarLoteRpsResposta(String orig)
        {
            // Rebuilds the send reply into one of three EnviarLoteRpsResposta shapes: a single
            // message when any Codigo exists, a message list when MensagemRetorno exists without
            // any Codigo, and otherwise lot number, receipt date and protocol. Any failure yields
            // the E99 message.
            String retorno = "";
            System.Xml.XmlDocument xmlResp = new System.Xml.XmlDocument();
            // With no resolver, LoadXml resolves no external DTDs or entities.
            xmlResp.XmlResolver = null;
            System.Xml.XmlNodeList list = null;
            System.Xml.XmlNodeList list1 = null;
            System.Xml.XmlNodeList listC = null;
            System.Xml.XmlNodeList listM = null;
            System.Xml.XmlNodeList listCO = null;

            retorno = orig;

            try
            {
                // The escaped answer is turned back into markup and its declaration is removed, so
                // the text can be parsed as one document. A different declaration text is left in
                // place and would make LoadXml fail into the E99 reply.
                retorno = retorno.Replace("&lt;", "<").Replace("&gt;", ">").Replace("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", "");
                xmlResp.LoadXml(retorno);
                list = xmlResp.GetElementsByTagName("DataRecebimento", "*");
                list1 = xmlResp.GetElementsByTagName("MensagemRetorno", "*");

                // The three lookups are taken from the whole reply by local name, in any namespace
                // and in document order.
                listC = xmlResp.GetElementsByTagName("Codigo", "*");
                listM = xmlResp.GetElementsByTagName("Mensagem", "*");
                listCO = xmlResp.GetElementsByTagName("Correcao", "*");

                if (listC != null && listC.Count > 0)
                {
                    // Only the first Codigo, Mensagem and Correcao are used, so a reply with
                    // several messages is reduced to the first. If there is no Mensagem, indexing
                    // returns null and the exception leads to the E99 reply.
                    retorno = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>" + listC[0].InnerText + "</Codigo>" + "<Mensagem>" + listM[0].InnerText + "</Mensagem>";
                    if (listCO != null && listCO.Count > 0)
                    {
                        // An empty Correcao is left out rather than written as an empty element.
                        if (listCO[0].InnerText != "")
                        {
                            retorno = retorno + "<Correcao>" + listCO[0].InnerText + "</Correcao>";
                        }
                    }
                    retorno += "</MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
                }
                else if (list1 != null && list1.Count > 0)
                {
                    list1 = xmlResp.GetElementsByTagName("MensagemRetorno", "*");
                    String str = "";
                    foreach(XmlNode oNode in list1)
                    {
                        // Children are taken by position: 0 as Codigo, 1 as Mensagem, 2 as an
                        // optional Correcao. This works because LoadXml drops whitespace-only text
                        // between elements by default.
                        str = str + "<MensagemRetorno><Codigo>" + oNode.ChildNodes.Item(0).InnerText + "</Codigo>" + "<Mensagem>" + oNode.ChildNodes.Item(1).InnerText + "</Mensagem>";

                        if(oNode.ChildNodes.Item(2) != null && oNode.ChildNodes.Item(2).InnerText != null && oNode.ChildNodes.Item(2).InnerText != "")
                        {
                            str = str + "<Correcao>" + oNode.ChildNodes.Item(2).InnerText + "</Correcao>";
                        }

                        // Each message is closed on its own, so every MensagemRetorno in the reply
                        // becomes one entry in the list.
                        str += "</MensagemRetorno>";
                    }

                    retorno = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + str + "</ListaMensagemRetorno></EnviarLoteRpsResposta>";
                }
                else
                {
                    System.Xml.XmlNodeList list3 = xmlResp.GetElementsByTagName("NumeroLote", "*");
                    System.Xml.XmlNodeList list4 = xmlResp.GetElementsByTagName("Protocolo", "*");
                    // All three elements must exist. For example, a reply with Protocolo but no
                    // DataRecebimento makes list[0] null, the InnerText access throws, and the E99
                    // reply is returned.
                    retorno = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><NumeroLote>" + list3[0].InnerText + "</NumeroLote><DataRecebimento>" + list[0].InnerText + "</DataRecebimento><Protocolo>" + list4[0].InnerText + "</Protocolo></EnviarLoteRpsResposta>";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("ERRO converteEnviarLoteRpsRespostaOrig(): " + ex.ToString());
                // This fixed E99 reply contains no Protocolo, so the synchronous send stops
                // without querying.
                retorno = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_infisc4</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
            }

            return retorno;
        }
        /////////////

        public nfse_infisc_v4_rtc.ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(BeltaroConsultarLoteRpsEnvio orig)
        {
            // Copies the provider identity and the protocol into the query type. As elsewhere,
            // anything other than Cpf is written as Cnpj.
            nfse_infisc_v4_rtc.ConsultarLoteRpsEnvio dest = new nfse_infisc_v4_rtc.ConsultarLoteRpsEnvio();
            dest.Prestador = new nfse_infisc_v4_rtc.tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();

            if (orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName == ItemChoiceType.Cpf)
            {
                dest.Prestador.CpfCnpj.ItemElementName = nfse_infisc_v4_rtc.ItemChoiceType.Cpf;
            }
            else
            {
                dest.Prestador.CpfCnpj.ItemElementName = nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
            }
            dest.Prestador.CpfCnpj.Item = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;
            // The protocol text goes through unchanged, so it is whatever the send reply returned.
            dest.Protocolo = orig.ConsultarLoteRpsEnvio.Protocolo;

            return dest;
        }

        public nfse_infisc_v4_rtc.ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(ConsultarNfseRpsEnvio orig)
        {
            // Copies the provider and the RPS number, series and type into the service query type.
            nfse_infisc_v4_rtc.ConsultarNfseRpsEnvio dest = new nfse_infisc_v4_rtc.ConsultarNfseRpsEnvio();
            dest.Prestador = new nfse_infisc_v4_rtc.tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();
            // Any kind other than Cpf maps to Cnpj, as in the other converters.
            dest.Prestador.CpfCnpj.ItemElementName = (orig.Prestador.CpfCnpj.ItemElementName == ItemChoiceType.Cpf) ? nfse_infisc_v4_rtc.ItemChoiceType.Cpf : nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
            dest.Prestador.CpfCnpj.Item = orig.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;

            dest.IdentificacaoRps = new nfse_infisc_v4_rtc.tcIdentificacaoRps();
            // The RPS identification fields are copied as text with no trimming or padding.
            dest.IdentificacaoRps.Numero = orig.IdentificacaoRps.Numero;
            dest.IdentificacaoRps.Serie = orig.IdentificacaoRps.Serie;
            dest.IdentificacaoRps.Tipo = orig.IdentificacaoRps.Tipo;

            return dest;
        }

        /// <summary>
        /// Copies the provider and the number range into the range-query type, together with the
        /// page number.
        /// </summary>
        public nfse_infisc_v4_rtc.ConsultarNfseFaixaEnvio ConverteConsultarNfseEnvio(ConsultarNfseFaixaEnvio orig)
        {
            nfse_infisc_v4_rtc.ConsultarNfseFaixaEnvio dest = new nfse_infisc_v4_rtc.ConsultarNfseFaixaEnvio();
            dest.Prestador = new nfse_infisc_v4_rtc.tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.Prestador.CpfCnpj.ItemElementName == ItemChoiceType.Cpf) ? nfse_infisc_v4_rtc.ItemChoiceType.Cpf : nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
            dest.Prestador.CpfCnpj.Item = orig.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;

            dest.Faixa = new nfse_infisc_v4_rtc.ConsultarNfseFaixaEnvioFaixa();
            // Both range ends go through retornaNumeroNfse before they reach the request.
            dest.Faixa.NumeroNfseInicial = Funcoes.FunGenericas.retornaNumeroNfse(orig.Faixa.NumeroNfseInicial);
            dest.Faixa.NumeroNfseFinal = Funcoes.FunGenericas.retornaNumeroNfse(orig.Faixa.NumeroNfseFinal);
            // The page number is copied as given. It is also the element that BeltaroConsultarNfse
            // signs.
            dest.Pagina = orig.Pagina;

            return dest;
        }

        /// <summary>
        /// Copies the cancellation request into the service type. It shortens long invoice numbers
        /// and adds an Id only when layoutCanoasRS is "sim".
        /// </summary>
        public nfse_infisc_v4_rtc.CancelarNfseEnvio ConverteCancelarNfseEnvio(CancelarNfseEnvio orig)
        {
            string layout = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item, "layoutCanoasRS");
            nfse_infisc_v4_rtc.CancelarNfseEnvio dest = new nfse_infisc_v4_rtc.CancelarNfseEnvio();
            dest.Pedido = new nfse_infisc_v4_rtc.tcPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento = new nfse_infisc_v4_rtc.tcInfPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfse_infisc_v4_rtc.tcIdentificacaoNfse();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfse_infisc_v4_rtc.tcCpfCnpj();
            // Any kind other than Cpf is written as Cnpj, as in the other converters.
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = (orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == ItemChoiceType.Cpf) ? nfse_infisc_v4_rtc.ItemChoiceType.Cpf : nfse_infisc_v4_rtc.ItemChoiceType.Cnpj;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;

            // Numbers longer than 11 characters after trimming lose their first four characters
            // and are parsed as Int64, which drops leading zeros. For example, "123400000056"
            // becomes "00000056" and then "56"; a non-numeric remainder throws and is not caught.
            string numero = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            if (numero.Trim().Length > 11)
            {
                numero = Int64.Parse(numero.Substring(4)).ToString();
            }


            if (layout.Equals("sim", StringComparison.OrdinalIgnoreCase))
            {
                // The Id is set only under the layoutCanoasRS setting. BeltaroCancelarNfse then
                // signs using this Id.
                dest.Pedido.InfPedidoCancelamento.Id = "cancelamento:" + numero;
            }

            // The request carries the shortened number, while MontaRetCancelamento builds its
            // confirmation from the number as the caller sent it.
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = numero;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
            // The caller's cancellation code is sent as given, although the rebuilt confirmation
            // always reports code 2.
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.Pedido.InfPedidoCancelamento.CodigoCancelamento;
            return dest;
        }


        // NÃO ESTÁ UTILIZANDO
        private void ConverteNfse(nfse_infisc_v4_rtc.tcInfNfse nfseOrig, tcInfNfse nfseDest)
        {

         }
        //#################### 
      // RETORNA ITEM LISTA
        public nfse_infisc_v4_rtc.tsItemListaServico RetornItemLista(string itemlista)
        {
            // Comparison is exact and case-sensitive against "NN.NN" text. "1.01", "0101" or text
            // with spaces match no branch and end at Item0101, and a null code throws on Equals.
            if (itemlista.Equals("01.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0101;

            if (itemlista.Equals("01.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0102;

            if (itemlista.Equals("01.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0103;

            if (itemlista.Equals("01.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0104;

            if (itemlista.Equals("01.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0105;

            if (itemlista.Equals("01.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0106;

            if (itemlista.Equals("01.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0107;

            if (itemlista.Equals("01.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0108;

            // Each branch maps the text to the member named Item plus the four digits without the
            // dot, so "02.01" gives Item0201.
            if (itemlista.Equals("02.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0201;

            if (itemlista.Equals("03.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0302;

            if (itemlista.Equals("03.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0303;

            if (itemlista.Equals("03.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0304;

            if (itemlista.Equals("03.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0305;


            // Group 04 runs from "04.01" to "04.23" in unbroken order, each code to its own
            // member.
            if (itemlista.Equals("04.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0401;

            if (itemlista.Equals("04.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0402;

            if (itemlista.Equals("04.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0403;

            if (itemlista.Equals("04.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0404;

            if (itemlista.Equals("04.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0405;

            if (itemlista.Equals("04.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0406;

            if (itemlista.Equals("04.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0407;

            if (itemlista.Equals("04.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0408;

            if (itemlista.Equals("04.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0409;

            if (itemlista.Equals("04.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0410;

            if (itemlista.Equals("04.11"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0411;

            if (itemlista.Equals("04.12"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0412;

            if (itemlista.Equals("04.13"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0413;

            if (itemlista.Equals("04.14"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0414;

            if (itemlista.Equals("04.15"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0415;

            if (itemlista.Equals("04.16"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0416;

            if (itemlista.Equals("04.17"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0417;

            if (itemlista.Equals("04.18"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0418;

            if (itemlista.Equals("04.19"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0419;

            if (itemlista.Equals("04.20"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0420;

            if (itemlista.Equals("04.21"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0421;

            if (itemlista.Equals("04.22"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0422;

            if (itemlista.Equals("04.23"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0423;


            // Group 05 runs from "05.01" to "05.09", one member per code.
            if (itemlista.Equals("05.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0501;

            if (itemlista.Equals("05.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0502;

            if (itemlista.Equals("05.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0503;

            if (itemlista.Equals("05.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0504;

            if (itemlista.Equals("05.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0505;

            if (itemlista.Equals("05.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0506;

            if (itemlista.Equals("05.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0507;

            if (itemlista.Equals("05.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0508;

            if (itemlista.Equals("05.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0509;

            if (itemlista.Equals("06.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0601;

            if (itemlista.Equals("06.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0602;

            if (itemlista.Equals("06.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0603;

            if (itemlista.Equals("06.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0604;

            if (itemlista.Equals("06.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0605;


            // Group 07 follows the same rule as the others, with the dot removed to form the
            // member name.
            if (itemlista.Equals("07.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0701;

            if (itemlista.Equals("07.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0702;

            if (itemlista.Equals("07.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0703;

            if (itemlista.Equals("07.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0704;

            if (itemlista.Equals("07.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0705;

            if (itemlista.Equals("07.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0706;

            if (itemlista.Equals("07.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0707;

            if (itemlista.Equals("07.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0708;

            if (itemlista.Equals("07.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0709;

            if (itemlista.Equals("07.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0710;

            if (itemlista.Equals("07.11"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0711;

            if (itemlista.Equals("07.12"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0712;

            if (itemlista.Equals("07.13"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0713;

            if (itemlista.Equals("07.16"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0716;

            if (itemlista.Equals("07.17"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0717;

            if (itemlista.Equals("07.18"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0718;

            if (itemlista.Equals("07.19"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0719;

            if (itemlista.Equals("07.20"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0720;

            if (itemlista.Equals("07.21"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0721;

            if (itemlista.Equals("07.22"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0722;

            if (itemlista.Equals("08.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0801;

            if (itemlista.Equals("08.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0802;

            if (itemlista.Equals("09.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0901;

            if (itemlista.Equals("09.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0902;

            if (itemlista.Equals("09.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item0903;

            // Group 10 covers "10.01" to "10.10", each code to its own member.
            if (itemlista.Equals("10.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1001;

            if (itemlista.Equals("10.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1002;

            if (itemlista.Equals("10.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1003;

            if (itemlista.Equals("10.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1004;

            if (itemlista.Equals("10.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1005;

            if (itemlista.Equals("10.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1006;

            if (itemlista.Equals("10.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1007;

            if (itemlista.Equals("10.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1008;

            if (itemlista.Equals("10.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1009;

            if (itemlista.Equals("10.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1010;

            if (itemlista.Equals("11.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1101;

            if (itemlista.Equals("11.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1102;

            if (itemlista.Equals("11.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1103;

            if (itemlista.Equals("11.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1104;

            // Group 12 covers "12.01" to "12.17".
            if (itemlista.Equals("12.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1201;

            if (itemlista.Equals("12.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1202;

            if (itemlista.Equals("12.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1203;

            if (itemlista.Equals("12.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1204;

            if (itemlista.Equals("12.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1205;

            if (itemlista.Equals("12.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1206;

            if (itemlista.Equals("12.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1207;

            if (itemlista.Equals("12.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1208;

            if (itemlista.Equals("12.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1209;

            if (itemlista.Equals("12.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1210;

            if (itemlista.Equals("12.11"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1211;

            if (itemlista.Equals("12.12"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1212;

            if (itemlista.Equals("12.13"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1213;

            if (itemlista.Equals("12.14"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1214;

            if (itemlista.Equals("12.15"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1215;

            if (itemlista.Equals("12.16"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1216;

            if (itemlista.Equals("12.17"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1217;

            if (itemlista.Equals("13.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1302;

            if (itemlista.Equals("13.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1303;

            if (itemlista.Equals("13.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1304;

            if (itemlista.Equals("13.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1305;


            if (itemlista.Equals("14.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1401;

            if (itemlista.Equals("14.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1402;

            if (itemlista.Equals("14.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1403;

            if (itemlista.Equals("14.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1404;

            if (itemlista.Equals("14.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1405;

            if (itemlista.Equals("14.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1406;

            if (itemlista.Equals("14.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1407;

            if (itemlista.Equals("14.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1408;

            if (itemlista.Equals("14.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1409;

            if (itemlista.Equals("14.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1410;

            if (itemlista.Equals("14.11"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1411;

            if (itemlista.Equals("14.12"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1412;

            if (itemlista.Equals("14.13"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1413;

            // Group 15 covers "15.01" to "15.18".
            if (itemlista.Equals("15.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1501;

            if (itemlista.Equals("15.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1502;

            if (itemlista.Equals("15.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1503;

            if (itemlista.Equals("15.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1504;

            if (itemlista.Equals("15.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1505;

            if (itemlista.Equals("15.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1506;

            if (itemlista.Equals("15.07"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1507;

            if (itemlista.Equals("15.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1508;

            if (itemlista.Equals("15.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1509;

            if (itemlista.Equals("15.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1510;

            if (itemlista.Equals("15.11"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1511;

            if (itemlista.Equals("15.12"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1512;

            if (itemlista.Equals("15.13"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1513;

            if (itemlista.Equals("15.14"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1514;

            if (itemlista.Equals("15.15"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1515;

            if (itemlista.Equals("15.16"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1516;

            if (itemlista.Equals("15.17"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1517;

            if (itemlista.Equals("15.18"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1518;

            if (itemlista.Equals("16.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1601;

            // Group 17 follows the same digit rule, ending at "17.24".
            if (itemlista.Equals("17.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1701;

            if (itemlista.Equals("17.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1702;

            if (itemlista.Equals("17.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1703;

            if (itemlista.Equals("17.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1704;

            if (itemlista.Equals("17.05"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1705;

            if (itemlista.Equals("17.06"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1706;

            if (itemlista.Equals("17.08"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1708;

            if (itemlista.Equals("17.09"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1709;

            if (itemlista.Equals("17.10"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1710;

            if (itemlista.Equals("17.11"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1711;

            if (itemlista.Equals("17.12"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1712;

            if (itemlista.Equals("17.13"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1713;

            if (itemlista.Equals("17.14"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1714;

            if (itemlista.Equals("17.15"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1715;

            if (itemlista.Equals("17.16"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1716;

            if (itemlista.Equals("17.17"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1717;

            if (itemlista.Equals("17.18"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1718;

            if (itemlista.Equals("17.19"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1719;

            if (itemlista.Equals("17.20"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1720;

            if (itemlista.Equals("17.21"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1721;

            if (itemlista.Equals("17.22"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1722;

            if (itemlista.Equals("17.23"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1723;

            if (itemlista.Equals("17.24"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1724;

            if (itemlista.Equals("18.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1801;

            if (itemlista.Equals("19.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item1901;

            // From here on most groups hold a single code such as "21.01", except group 20 with
            // three codes and group 25 with four.
            if (itemlista.Equals("20.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2001;

            if (itemlista.Equals("20.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2002;

            if (itemlista.Equals("20.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2003;

            if (itemlista.Equals("21.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2101;

            if (itemlista.Equals("22.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2201;

            if (itemlista.Equals("23.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2301;

            if (itemlista.Equals("24.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2401;

            if (itemlista.Equals("25.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2501;

            if (itemlista.Equals("25.02"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2502;

            if (itemlista.Equals("25.03"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2503;

            if (itemlista.Equals("25.04"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2504;

            if (itemlista.Equals("26.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2601;

            if (itemlista.Equals("27.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2701;

            if (itemlista.Equals("28.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2801;

            if (itemlista.Equals("29.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item2901;

            if (itemlista.Equals("30.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3001;

            if (itemlista.Equals("31.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3101;

            if (itemlista.Equals("32.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3201;

            if (itemlista.Equals("33.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3301;

            if (itemlista.Equals("34.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3401;

            if (itemlista.Equals("35.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3501;

            if (itemlista.Equals("36.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3601;

            if (itemlista.Equals("37.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3701;

            if (itemlista.Equals("38.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3801;

            if (itemlista.Equals("39.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item3901;

            // After this last branch, any unmatched text returns Item0101, the same member as
            // "01.01", so an unknown code cannot be told apart from 01.01 in the output.
            if (itemlista.Equals("40.01"))
                return nfse_infisc_v4_rtc.tsItemListaServico.Item4001;
            // #######################
            return nfse_infisc_v4_rtc.tsItemListaServico.Item0101;
        }
        //#####################
        // SELECIONA UF
        public nfse_infisc_v4_rtc.tsUf SelecionaUF(string estado)
        {
            // Input is upper-cased before each comparison, so "rs" and "Rs" both match RS.
            // Surrounding spaces are not trimmed, so " RS" matches nothing, and a null estado
            // throws.
            if (estado.ToUpper().Equals("AC"))
                return nfse_infisc_v4_rtc.tsUf.AC;

            if (estado.ToUpper().Equals("AL"))
                return nfse_infisc_v4_rtc.tsUf.AL;

            if (estado.ToUpper().Equals("AM"))
                return nfse_infisc_v4_rtc.tsUf.AM;

            if (estado.ToUpper().Equals("AP"))
                return nfse_infisc_v4_rtc.tsUf.AP;

            if (estado.ToUpper().Equals("BA"))
                return nfse_infisc_v4_rtc.tsUf.BA;

            if (estado.ToUpper().Equals("CE"))
                return nfse_infisc_v4_rtc.tsUf.CE;

            if (estado.ToUpper().Equals("DF"))
                return nfse_infisc_v4_rtc.tsUf.DF;

            if (estado.ToUpper().Equals("ES"))
                return nfse_infisc_v4_rtc.tsUf.ES;

            if (estado.ToUpper().Equals("GO"))
                return nfse_infisc_v4_rtc.tsUf.GO;

            if (estado.ToUpper().Equals("MA"))
                return nfse_infisc_v4_rtc.tsUf.MA;

            if (estado.ToUpper().Equals("MG"))
                return nfse_infisc_v4_rtc.tsUf.MG;

            if (estado.ToUpper().Equals("MS"))
                return nfse_infisc_v4_rtc.tsUf.MS;

            if (estado.ToUpper().Equals("MT"))
                return nfse_infisc_v4_rtc.tsUf.MT;

            if (estado.ToUpper().Equals("PA"))
                return nfse_infisc_v4_rtc.tsUf.PA;

            if (estado.ToUpper().Equals("PB"))
                return nfse_infisc_v4_rtc.tsUf.PB;

            if (estado.ToUpper().Equals("PE"))
                return nfse_infisc_v4_rtc.tsUf.PE;

            if (estado.ToUpper().Equals("PI"))
                return nfse_infisc_v4_rtc.tsUf.PI;

            if (estado.ToUpper().Equals("PR"))
                return nfse_infisc_v4_rtc.tsUf.PR;

            if (estado.ToUpper().Equals("RJ"))
                return nfse_infisc_v4_rtc.tsUf.RJ;

            if (estado.ToUpper().Equals("RN"))
                return nfse_infisc_v4_rtc.tsUf.RN;

            if (estado.ToUpper().Equals("RO"))
                return nfse_infisc_v4_rtc.tsUf.RO;

            if (estado.ToUpper().Equals("RR"))
                return nfse_infisc_v4_rtc.tsUf.RR;

            // The checks run in alphabetical order and the first match returns, so their order
            // does not change the result.
            if (estado.ToUpper().Equals("RS"))
                return nfse_infisc_v4_rtc.tsUf.RS;

            if (estado.ToUpper().Equals("SC"))
                return nfse_infisc_v4_rtc.tsUf.SC;

            if (estado.ToUpper().Equals("SE"))
                return nfse_infisc_v4_rtc.tsUf.SE;

            if (estado.ToUpper().Equals("SP"))
                return nfse_infisc_v4_rtc.tsUf.SP;

            if (estado.ToUpper().Equals("TO"))
                return nfse_infisc_v4_rtc.tsUf.TO;

            // EX is accepted as a code of its own alongside the state codes.
            if (estado.ToUpper().Equals("EX"))
                return nfse_infisc_v4_rtc.tsUf.EX;

            // Empty or unknown text returns DF, so an unrecognized state does not stop
            // serialization.
            return nfse_infisc_v4_rtc.tsUf.DF;
        }

        //#################### 

        //#################### TRANSMITE


        private String Transmite(String url,
        System.Security.Cryptography.X509Certificates.X509Certificate2 certificado,
        String operacao,
            String soap)
        {
            // WebRequest.Create returns an HttpWebRequest only for http and https URLs. Any other
            // scheme makes this cast throw.
            System.Net.HttpWebRequest webRequest = (HttpWebRequest)System.Net.WebRequest.Create(url);

            if (url.ToLower().StartsWith("https"))
            {
                webRequest.ClientCertificates.Add(certificado);
            }

            webRequest.Method = "POST";

            // text/xml with UTF-8 matches the SOAP 1.1 envelope built by the callers.
            webRequest.ContentType = "text/xml;charset=UTF-8";
            // An empty SOAPAction header is sent for every operation. The operacao parameter is
            // not used to build it.
            webRequest.Headers.Add("SOAPAction", "");
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] buffer = encoding.GetBytes(soap);
            // ContentLength is the UTF-8 byte count, not the string length; for example "ã" counts
            // as two bytes. A mismatch here would make the request stream reject the write.
            webRequest.ContentLength = buffer.Length;
            // The request body is written and closed before GetResponse, which is what sends it.
            System.IO.Stream reqStrm = webRequest.GetRequestStream();
            reqStrm.Write(buffer, 0, buffer.Length);
            reqStrm.Close();

            // HTTP error statuses make GetResponse throw WebException. A SOAP fault comes with
            // status 500, so its body is read as the reply; any other failure reaches the calling
            // method.
            System.Net.WebResponse response;
            try
            {
                response = webRequest.GetResponse();
            }
            catch (WebException ex)
            {
                HttpWebResponse erro = ex.Response as HttpWebResponse;
                if (erro == null || erro.StatusCode != HttpStatusCode.InternalServerError)
                    throw;
                response = erro;
            }
            // StreamReader decodes as UTF-8 unless the body starts with a byte-order mark of
            // another encoding. The whole body is returned as one string, fault or not.
            System.IO.StreamReader streamReader = new System.IO.StreamReader(response.GetResponseStream());
            string serviceResult = streamReader.ReadToEnd();
            streamReader.Close();

            return serviceResult;
        }
        //####################
        // CONVERTE CONSULTAR LOTE
        public String ConverteConsultarLoteRpsResposta(String respPref, BeltaroConsultarLoteRpsEnvio envio)
        {
            // Rebuilds the lot-query reply. Any Numero element counts as success with Situacao 4;
            // otherwise the messages are listed with Situacao 2 or 3, and an exception gives
            // Situacao 1 with E99.
            String retorno = "";

            System.Xml.XmlDocument xmlResp = new System.Xml.XmlDocument();
            xmlResp.XmlResolver = null;
            System.Xml.XmlNodeList list = null;
            System.Xml.XmlNodeList list1 = null;
            System.Xml.XmlNodeList listC = null;
            System.Xml.XmlNodeList listM = null;
            System.Xml.XmlNodeList listCO = null;
            System.Xml.XmlNodeList listIdRps = null;

            String sNumeroDps = "";

            // The escaped answer is turned back into markup before parsing. This runs outside the
            // try, so only a null reply would escape it.
            respPref = respPref.Replace("&lt;", "<").Replace("&gt;", ">");
            Log.WriteLine("Resposta convetida: " + respPref);

            try
            {
                xmlResp.LoadXml(respPref);
                list = xmlResp.GetElementsByTagName("DataEmissao", "*");
                list1 = xmlResp.GetElementsByTagName("DataEmissao", "*");
                // Numero is searched anywhere in the reply by local name, so the first one in
                // document order is taken as the invoice number, whatever element contains it.
                System.Xml.XmlNodeList list2 = xmlResp.GetElementsByTagName("Numero", "*");
                System.Xml.XmlNodeList list3 = xmlResp.GetElementsByTagName("Serie", "*");
                System.Xml.XmlNodeList list4 = xmlResp.GetElementsByTagName("CodigoVerificacao", "*");
                String cstatus = "";


                listIdRps = xmlResp.GetElementsByTagName("IdentificacaoRps", "*");

                // Only the first child of the first IdentificacaoRps is kept, the RPS of the first
                // invoice reported below.
                foreach (XmlNode nodeidRps in listIdRps)
                {
                    sNumeroDps = nodeidRps.ChildNodes.Item(0).InnerText;
                    break;
                }


                if (list2 != null && list2.Count > 0)
                {
                    #region Sucesso

                    // Success is built from the first Numero, CodigoVerificacao, DataEmissao and
                    // Serie found. Type and status are fixed at 1 and the issue date is reused as
                    // Competencia. A missing CodigoVerificacao or Serie makes indexing return
                    // null, which leads to the Situacao 1 reply.
                    retorno = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao><ListaNfse><CompNfse><Nfse><InfNfse><Numero>" + list2[0].InnerText + "</Numero><CodigoVerificacao>" +
                        list4[0].InnerText + "</CodigoVerificacao><DataEmissao>" + list[0].InnerText +
                        "</DataEmissao>" +
                        "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + sNumeroDps + "</Numero><Serie>" +
                        list3[0].InnerText + "</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissao>" +
                        list[0].InnerText + "</DataEmissao><Status>1</Status></Rps><Competencia>" +
                        list[0].InnerText + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ListaNfse></ConsultarLoteRpsResposta>";
                    #endregion

                }
                else
                {

                    if (list2 != null && list2.Count != 0)
                    {
                        retorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Lote ainda não processado.</Mensagem><Correcao>Realize a Consulta do Lote mais tarde!</Correcao></MensagemRetorno>";
                        cstatus = "2";
                    }
                    else
                    {
                        #region Erros
                        // Error path: a reply with no MensagemRetorno at all gets a fixed E999
                        // message and Situacao 2.
                        list = xmlResp.GetElementsByTagName("MensagemRetorno", "*");
                        if (list.Count == 0)
                        {
                            retorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Resposta da Prefeitura retornada vazia</Mensagem><Correcao>Verefique se os campos enviados estão com o número corretos de caracteres a ser enviados!</Correcao></MensagemRetorno>";
                            cstatus = "2";
                        }
                        // Codigo and Mensagem are gathered separately from the whole reply and
                        // then paired by position.
                        listC = xmlResp.GetElementsByTagName("Codigo", "*");
                        listM = xmlResp.GetElementsByTagName("Mensagem", "*");
                        listCO = xmlResp.GetElementsByTagName("Correcao", "*");

                        // Each Codigo adds one message and sets Situacao 3, appended after any
                        // E999 text. For example, two Codigo and two Mensagem give two entries
                        // with Situacao 3. Fewer Mensagem than Codigo makes indexing return null
                        // and leads to the Situacao 1 reply.
                        for (int indice = 0; indice < listC.Count; indice++)
                        {
                            retorno = retorno + "<MensagemRetorno><Codigo>" + listC[indice].InnerText + "</Codigo><Mensagem>" + listM[indice].InnerText + "</Mensagem></MensagemRetorno>";
                            cstatus = "3";
                            Log.WriteLine("RESP " + retorno);
                        }

                        #endregion
                    }


                    // If MensagemRetorno exists but holds no Codigo, cstatus is still empty and
                    // Situacao is written with no value.
                    retorno = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>" + cstatus + "</Situacao><ListaMensagemRetorno>" + retorno + "</ListaMensagemRetorno></ConsultarLoteRpsResposta>";
                }
            }
            catch(Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch " + ex.Message);
                // Situacao 1 is also the value that the synchronous send keeps polling past.
                retorno = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>1</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_infisc4</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
            }

            return retorno;
        }

        //#########################
        public String ConverteConsultarNfseRpsResposta(String respPref, BeltaroConsultarNfseRpsEnvio envio)
        {
            // Rebuilds the RPS-query reply the same way as the lot query but without Situacao: one
            // CompNfse on success, otherwise a message list, and E99 on any exception.
            String retorno = "";

            try
            {
                System.Xml.XmlDocument xmlResp = new System.Xml.XmlDocument();
                xmlResp.XmlResolver = null;
                System.Xml.XmlNodeList list = null;
                System.Xml.XmlNodeList list1 = null;
                System.Xml.XmlNodeList list2 = null;
                System.Xml.XmlNodeList list3 = null;
                System.Xml.XmlNodeList list4 = null;
                System.Xml.XmlNodeList list5 = null;
                System.Xml.XmlNodeList listC = null;
                System.Xml.XmlNodeList listM = null;
                System.Xml.XmlNodeList listCO = null;

                String sNumeroDps = "";

                // Escaped content is unescaped inside the try here, so any failure, including a
                // parse failure, becomes the E99 reply.
                respPref = respPref.Replace("&lt;", "<").Replace("&gt;", ">");

                Log.WriteLine("RESPOSTA CONVERTIDA\r\n" + respPref);

                xmlResp.LoadXml(respPref);
                list = xmlResp.GetElementsByTagName("DataEmissao", "*");
                list1 = xmlResp.GetElementsByTagName("DataEmissao", "*");
                list2 = xmlResp.GetElementsByTagName("Numero", "*");
                list3 = xmlResp.GetElementsByTagName("Serie", "*");
                list4 = xmlResp.GetElementsByTagName("CodigoVerificacao", "*");
                list5 = xmlResp.GetElementsByTagName("OptanteSimplesNacional", "*");

                // list1 is reused for IdentificacaoRps. The loop has no break, so the RPS number
                // of the last identification block is kept, unlike the lot query, which keeps the
                // first.
                list1 = xmlResp.GetElementsByTagName("IdentificacaoRps", "*");
                foreach (XmlNode nodeidRps in list1)
                {
                    sNumeroDps = nodeidRps.ChildNodes.Item(0).InnerText;
                }

                // Any Numero element counts as success, and the first one in document order is
                // reported as the invoice number.
                if (list2 != null && list2.Count > 0)
                {
                    #region Sucesso

                    // The series is read from the first Serie element, while type and status are
                    // fixed at 1 and the issue date also serves as Competencia.
                    retorno = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><CompNfse><Nfse><InfNfse><Numero>" + list2[0].InnerText + "</Numero><CodigoVerificacao>" +
                        list4[0].InnerText + "</CodigoVerificacao><DataEmissao>" + list[0].InnerText +
                        "</DataEmissao>" +
                        "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + sNumeroDps + "</Numero><Serie>" +
                        list3[0].InnerText + "</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissao>" +
                        list[0].InnerText + "</DataEmissao><Status>1</Status></Rps><Competencia>" +
                        list[0].InnerText + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ConsultarNfseRpsResposta>";

                    #endregion
                }
                else
                {

                    if (list2 != null && list2.Count != 0)
                    {
                        retorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Lote ainda não processado.</Mensagem><Correcao>Realize a Consulta do Lote mais tarde!</Correcao></MensagemRetorno>";
                    }
                    else
                    {
                        #region Erros
                        // Error path: a reply with no MensagemRetorno gets the fixed E999 message
                        // first.
                        list = xmlResp.GetElementsByTagName("MensagemRetorno", "*");
                        if (list.Count == 0)
                        {
                            retorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Resposta da Prefeitura retornada vazia</Mensagem><Correcao>Verefique se os campos enviados estão com o número corretos de caracteres a ser enviados!</Correcao></MensagemRetorno>";
                        }
                        listC = xmlResp.GetElementsByTagName("Codigo", "*");
                        listM = xmlResp.GetElementsByTagName("Mensagem", "*");
                        listCO = xmlResp.GetElementsByTagName("correcao", "*");

                        // Codigo and Mensagem are paired by index. A missing Mensagem for some
                        // Codigo makes the indexer return null and ends in the E99 reply.
                        for (int indice = 0; indice < listC.Count; indice++)
                        {
                            retorno = retorno + "<MensagemRetorno><Codigo>" + listC[indice].InnerText + "</Codigo><Mensagem>" + listM[indice].InnerText + "</Mensagem></MensagemRetorno>";
                            Log.WriteLine("RESP " + retorno);
                        }

                        #endregion
                    }


                    // The messages are wrapped in ListaMensagemRetorno with no Situacao element.
                    retorno = "<ConsultarNfseRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + retorno + "</ListaMensagemRetorno></ConsultarNfseRpsResposta>";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch " + ex.Message);
                retorno = "<ConsultarNfseRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_infisc4</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseRpsResposta>";
            }

            return retorno;
        }
        //#########################
        public String ConverteConsultarNfseResposta(String respPref, BeltaroConsultarNfseEnvio envio)
        {
            // Rebuilds the range-query reply into a ConsultarNfseFaixaResposta. It reports one
            // CompNfse, or the messages and SOAP fault parts it finds, or E99 on exception.
            String retorno = "";

            try
            {
                System.Xml.XmlDocument xmlResp = new System.Xml.XmlDocument();
                xmlResp.XmlResolver = null;
                System.Xml.XmlNodeList list = null;
                System.Xml.XmlNodeList list1 = null;
                System.Xml.XmlNodeList list2 = null;
                System.Xml.XmlNodeList list3 = null;
                System.Xml.XmlNodeList list4 = null;
                System.Xml.XmlNodeList list5 = null;
                System.Xml.XmlNodeList listC = null;
                System.Xml.XmlNodeList listM = null;
                System.Xml.XmlNodeList listCO = null;

                String sNumeroDps = "";

                respPref = respPref.Replace("&lt;", "<").Replace("&gt;", ">");
                // This removes the single-quoted declaration form; the double-quoted form is not
                // touched here.
                respPref = respPref.Replace("<?xml version='1.0' encoding='utf-8'?>", "");
                respPref = Funcoes.FunGenericas.retiraQuebraLinha(respPref);
                // Exact text swap: an opening ConsultarNfseFaixaResposta tag followed by one space
                // and the closing response tag becomes a closing tag, so the reply can be parsed.
                // Any other spacing leaves the text unchanged.
                respPref = respPref.Replace("<ConsultarNfseFaixaResposta> </ConsultarNfseFaixaResponse>", "</ConsultarNfseFaixaResposta> </ConsultarNfseFaixaResponse>");

                Log.WriteLine("RESPOSTA CONVERTIDA\r\n" + respPref);

                xmlResp.LoadXml(respPref);

                Log.WriteLine("Passou aqui");

                list1 = xmlResp.GetElementsByTagName("DataEmissao", "*");
                // list1 and list2 both hold DataEmissao. list2 is the one used below and list1 is
                // replaced in the error path.
                list2 = xmlResp.GetElementsByTagName("DataEmissao", "*");
                list3 = xmlResp.GetElementsByTagName("Numero", "*");
                list4 = xmlResp.GetElementsByTagName("CodigoVerificacao", "*");
                list5 = xmlResp.GetElementsByTagName("OptanteSimplesNacional", "*");

                list = xmlResp.GetElementsByTagName("IdentificacaoRps", "*");
                foreach (XmlNode nodeidRps in list)
                {
                    sNumeroDps = nodeidRps.ChildNodes.Item(0).InnerText;
                    break;
                }
                // Any Numero element counts as success. The first Numero, CodigoVerificacao and
                // DataEmissao fill the single CompNfse.
                if (list3 != null && list3.Count > 0)
                {
                    #region Sucesso

                    // Unlike the other queries, the series is fixed to "E" instead of being read
                    // from the reply.
                    retorno = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaNfse><CompNfse><Nfse><InfNfse><Numero>" + list3[0].InnerText + "</Numero><CodigoVerificacao>" +
                        list4[0].InnerText + "</CodigoVerificacao><DataEmissao>" + list2[0].InnerText +
                        "</DataEmissao>" +
                        "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + sNumeroDps + "</Numero><Serie>E</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissao>" +
                        list2[0].InnerText + "</DataEmissao><Status>1</Status></Rps><Competencia>" +
                        list2[0].InnerText + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ListaNfse></ConsultarNfseFaixaResposta>";

                    #endregion
                }
                else
                {

                    if (list3 != null && list3.Count != 0)
                    {
                        retorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Lote ainda não processado.</Mensagem><Correcao>Realize a Consulta do Lote mais tarde!</Correcao></MensagemRetorno>";
                    }
                    else
                    {
                        #region Erros
                        list1 = xmlResp.GetElementsByTagName("MensagemRetorno", "*");
                        // Both application messages and SOAP faults are collected, and each kind
                        // is appended when present.
                        XmlNodeList xmlnFault = xmlResp.GetElementsByTagName("Fault", "*");

                        // The E999 placeholder is used only when the reply has neither a
                        // MensagemRetorno nor a Fault.
                        if (list1.Count == 0 && xmlnFault.Count == 0)
                        {
                            retorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Resposta da Prefeitura retornada vazia</Mensagem><Correcao>Verefique se os campos enviados estão com o número corretos de caracteres a ser enviados!</Correcao></MensagemRetorno>";
                        }

                        //Erros
                        if (list1.Count != 0)
                        {
                            listC = xmlResp.GetElementsByTagName("Codigo", "*");
                            listM = xmlResp.GetElementsByTagName("Mensagem", "*");
                            listCO = xmlResp.GetElementsByTagName("correcao", "*");

                            for (int indice = 0; indice < listC.Count; indice++)
                            {
                                retorno = retorno + "<MensagemRetorno><Codigo>" + listC[indice].InnerText + "</Codigo><Mensagem>" + listM[indice].InnerText + "</Mensagem></MensagemRetorno>";
                                Log.WriteLine("RESP " + retorno);
                            }
                        }

                        if (xmlnFault.Count != 0)
                        {
                            // Fault parts are matched by the local names Code, Reason and Detail
                            // and paired by index. The InnerText of Code includes the text of its
                            // child elements. A missing Detail at any index leads to the E99
                            // reply.
                            listC = xmlResp.GetElementsByTagName("Code", "*");
                            listM = xmlResp.GetElementsByTagName("Reason", "*");
                            listCO = xmlResp.GetElementsByTagName("Detail", "*");

                            for (int indice = 0; indice < listC.Count; indice++)
                            {
                                retorno = retorno + "<MensagemRetorno><Codigo>" + listC[indice].InnerText + "</Codigo><Mensagem>" + listM[indice].InnerText + "</Mensagem><Correcao>" + listCO[indice].InnerText + "</Correcao></MensagemRetorno>";
                                Log.WriteLine("RESP " + retorno);
                            }
                        }
                        #endregion
                    }


                    // All collected entries are wrapped in ListaMensagemRetorno, with no Situacao
                    // element.
                    retorno = "<ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + retorno + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
                }
            }
            catch(Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch " + ex.Message);
                retorno = "<ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_infisc4</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
            }

            return retorno;
        }
        //#########################

        // CONVERTE CANCELAMENTO
        public String ConverteCancelarNfseResposta(String orig, BeltaroCancelarNfseEnvio envio)
        {
            // Rebuilds the cancellation reply. Any Numero element means success and a confirmation
            // built from the request; otherwise every MensagemRetorno is listed, and an exception
            // gives E99.
            String retorno = "";

            try
            {
                System.Xml.XmlDocument xmlResp = new System.Xml.XmlDocument();
                xmlResp.XmlResolver = null;
                System.Xml.XmlNodeList list = null;

                orig = orig.Replace("&lt;", "<").Replace("&gt;", ">");
                // Both declaration styles are removed, double-quoted with standalone and
                // single-quoted, so the unescaped answer parses as one document.
                orig = orig.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", "");
                orig = orig.Replace("<?xml version='1.0' encoding='utf-8'?>", "");

                Log.WriteLine("RESPOSTA CONVERTIDA\r\n" + orig);

                xmlResp.LoadXml(orig);
                // Success is decided only by the presence of a Numero element somewhere in the
                // reply; its value is not compared with the cancelled number.
                list = xmlResp.GetElementsByTagName("Numero", "*");
                if (list != null && list.Count > 0)
                {
                    // This is the only shape in the class that starts with an XML declaration. Its
                    // body comes entirely from the request data.
                    retorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        MontaRetCancelamento(orig, envio) + "</CancelarNfseResposta>";
                }
                else
                {
                    list = xmlResp.GetElementsByTagName("MensagemRetorno", "*");
                    String strRetorno = "";
                    foreach (XmlNode oNode in list)
                    {
                        // Children are read by position as Codigo and Mensagem; a Correcao in
                        // third place is not copied. A message with fewer than two children makes
                        // Item(1) null and ends in the E99 reply.
                        strRetorno = strRetorno + "<MensagemRetorno><Codigo>" + oNode.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + oNode.ChildNodes.Item(1).InnerText + "</Mensagem></MensagemRetorno>";
                    }
                    retorno = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + strRetorno + "</ListaMensagemRetorno></CancelarNfseResposta>";
                }
            }
            catch(Exception )
            {
                Log.WriteLine("Nota com erro 2: catch" );
                // The exception itself is not logged here, only a fixed line.
                retorno = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_infisc4</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></CancelarNfseResposta>";
            }

            return retorno;
        }
		
        /// <summary>
        /// Monta a resposta do cancelamento da Infisc para o Padrão Nacional da Receita
        /// </summary>
        /// <param name="respPrefeitura"></param>
        /// <param name="envio"></param>
        /// <returns></returns>
        public String MontaRetCancelamento(string respPrefeitura, BeltaroCancelarNfseEnvio envio)
        {
            String cnumnota = "";
            String ccnpj = "";
            String ctipo = "";
            String cdata = "";
            //#####################################################

            cnumnota = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            // The document and the municipal registration are those of the caller's request, not
            // values read from the server reply.
            ccnpj = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            // The enum member name becomes the tag name, so Cpf gives a Cpf element and Cnpj gives
            // a Cnpj element.
            ctipo = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName.ToString();
            // Local time with a 24-hour clock; the unquoted T is copied as a literal, so 2:05:09
            // pm is written as "T14:05:09" after the date part.
            cdata = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");




            // The document is written under the Cpf or Cnpj tag of the request. The cancellation
            // code is fixed at 2.
            String retorno = "<RetCancelamento><NfseCancelamento versao=\"2.01\"><Confirmacao><Pedido><InfPedidoCancelamento><IdentificacaoNfse><Numero>" + cnumnota + "</Numero><CpfCnpj><" + ctipo + ">" + ccnpj + "</" + ctipo + "></CpfCnpj><InscricaoMunicipal>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal + "</InscricaoMunicipal><CodigoMunicipio>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio + "</CodigoMunicipio></IdentificacaoNfse><CodigoCancelamento>2</CodigoCancelamento></InfPedidoCancelamento></Pedido><DataHora>" + cdata + "</DataHora></Confirmacao></NfseCancelamento></RetCancelamento>";

            // The confirmation carries the number exactly as the caller sent it, even when
            // ConverteCancelarNfseEnvio shortened it for the request.
            return retorno;

        }

    }
}
