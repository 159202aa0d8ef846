// Stand-in for the city's NFS-e web service (ABRASF 2.0x over SOAP 1.1), written from what the
// plug-in sends and what its Converte*Resposta methods read. An HttpListener program that keeps
// its state in memory while it runs.
// Start: mono servidor-nfse.exe PORT, then post to http://127.0.0.1:PORT/services/nfse/ws/Servicos
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace servidor_nfse
{
    public class Nfse
    {
        public String Protocolo;
        public String Prestador;
        public String Rps;
        public int Numero;
        public String CodigoVerificacao;
        public DateTime DataEmissao;
        public String Declaracao;
        public bool Cancelada;
    }

    /// <summary>A refusal of the service, answered as a MensagemRetorno.</summary>
    public class MensagemRetorno : Exception
    {
        public String Codigo;
        public String Correcao;

        public MensagemRetorno(String codigo, String mensagem, String correcao) : base(mensagem)
        {
            Codigo = codigo;
            Correcao = correcao;
        }
    }

    /// <summary>
    /// Finds a referenced element by its Id attribute, also when the value is not an NCName (the
    /// cancel request's "cancelamento:123"), which the default lookup refuses.
    /// </summary>
    public class SignedXmlPorId : SignedXml
    {
        public SignedXmlPorId(XmlDocument documento) : base(documento)
        {
        }

        public override XmlElement GetIdElement(XmlDocument documento, String id)
        {
            // Only the Id attribute is matched, and the first element that has the value is
            // returned. SignedXml's own lookup also tries the ID and id attributes.
            return (XmlElement)documento.SelectSingleNode("//*[@Id='" + id + "']");
        }
    }

    public class ServidorNfse
    {
        private const String NAMESPACE = "http://www.abrasf.org.br/nfse.xsd";
        private const String DECLARACAO = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Nfse> notas = new List<Nfse>();
        private int ultimoProtocolo;

        /// <summary>Each message as received (the document the plug-in signed), in order.</summary>
        public readonly List<String> Mensagens = new List<String>();
        public readonly String Url;

        public ServidorNfse(int porta)
        {
            Url = "http://127.0.0.1:" + porta + "/services/nfse/ws/Servicos";
        }

        public static void Main(String[] args)
        {
            ServidorNfse servidor = new ServidorNfse(int.Parse(args[0]));
            servidor.Inicia();
            Console.WriteLine("Servidor NFS-e em " + servidor.Url);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Inicia()
        {
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            System.Threading.Thread atendimento = new System.Threading.Thread(Atende);
            atendimento.IsBackground = true;
            atendimento.Start();
        }

        public void Para()
        {
            listener.Close();
        }

        private void Atende()
        {
            while (true)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                String resposta;
                try
                {
                    using (System.IO.StreamReader leitor = new System.IO.StreamReader(contexto.Request.InputStream))
                    {
                        resposta = Processa(leitor.ReadToEnd());
                    }
                }
                catch (Exception ex)
                {
                    contexto.Response.StatusCode = 500;
                    resposta = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body><soapenv:Fault><faultcode>soapenv:Client</faultcode><faultstring>" + Escapa(ex.Message) + "</faultstring></soapenv:Fault></soapenv:Body></soapenv:Envelope>";
                }

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(resposta);
                contexto.Response.ContentType = "text/xml;charset=UTF-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        /// <summary>
        /// Answers one SOAP request. The operation is the Body's first element, named
        /// Operation + "Request"; the message is the markup inside nfseDadosMsg, read as a
        /// document of its own. Anything else throws, and the caller answers with a SOAP Fault.
        /// </summary>
        private String Processa(String envelope)
        {
            XmlDocument soap = new XmlDocument();
            soap.LoadXml(envelope);
            XmlElement corpo = (XmlElement)soap.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0];
            String operacao = corpo.FirstChild.LocalName;

            // Each reply's root, and the declaration that leads it: the plug-in strips the
            // standalone form from the send and cancel replies and the single-quoted form from
            // the range query, and loads the other query replies as they come.
            String raiz, declaracao;
            Func<XmlDocument, String> atende;
            switch (operacao)
            {
                case "RecepcionarLoteRpsRequest":
                    raiz = "EnviarLoteRpsResposta";
                    declaracao = DECLARACAO;
                    atende = RecepcionaLote;
                    break;
                case "ConsultarLoteRpsRequest":
                    raiz = "ConsultarLoteRpsResposta";
                    declaracao = "";
                    atende = ConsultaLote;
                    break;
                case "ConsultarNfsePorRpsRequest":
                    raiz = "ConsultarNfseRpsResposta";
                    declaracao = "";
                    atende = ConsultaRps;
                    break;
                case "ConsultarNfseFaixaRequest":
                    raiz = "ConsultarNfseFaixaResposta";
                    declaracao = "<?xml version='1.0' encoding='utf-8'?>";
                    atende = ConsultaFaixa;
                    break;
                case "CancelarNfseRequest":
                    raiz = "CancelarNfseResposta";
                    declaracao = DECLARACAO;
                    atende = Cancela;
                    break;
                default:
                    throw new Exception("Operação desconhecida: " + operacao);
            }

            int inicio = envelope.IndexOf("<nfseDadosMsg>") + "<nfseDadosMsg>".Length;
            String mensagem = envelope.Substring(inicio, envelope.IndexOf("</nfseDadosMsg>") - inicio);
            XmlDocument documento = new XmlDocument();
            documento.PreserveWhitespace = true;
            documento.LoadXml(mensagem);

            String conteudo;
            lock (notas)
            {
                Mensagens.Add(mensagem);
                try
                {
                    VerificaAssinaturas(documento);
                    conteudo = atende(documento);
                }
                catch (MensagemRetorno erro)
                {
                    conteudo = "<ListaMensagemRetorno><MensagemRetorno><Codigo>" + erro.Codigo + "</Codigo><Mensagem>" + Escapa(erro.Message) + "</Mensagem><Correcao>" + Escapa(erro.Correcao) + "</Correcao></MensagemRetorno></ListaMensagemRetorno>";
                }
            }

            String resposta = operacao.Replace("Request", "Response");
            String documentoResposta = declaracao + "<" + raiz + " xmlns=\"" + NAMESPACE + "\">" + conteudo + "</" + raiz + ">";
            return "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body><" + resposta + " xmlns=\"http://nfse.abrasf.org.br\">" + Escapa(documentoResposta) + "</" + resposta + "></soapenv:Body></soapenv:Envelope>";
        }

        private static void VerificaAssinaturas(XmlDocument documento)
        {
            foreach (XmlElement elemento in documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl))
            {
                SignedXml assinatura = new SignedXmlPorId(documento);
                assinatura.LoadXml(elemento);
                X509Certificate2 certificado = null;
                foreach (KeyInfoClause clausula in assinatura.KeyInfo)
                {
                    if (clausula is KeyInfoX509Data)
                        certificado = (X509Certificate2)((KeyInfoX509Data)clausula).Certificates[0];
                }
                if (certificado == null || !assinatura.CheckSignature(certificado, true))
                    throw new MensagemRetorno("E01", "Assinatura inválida.", "Assine a mensagem com o certificado do prestador, sem alterá-la depois.");
            }
        }

        private String RecepcionaLote(XmlDocument documento)
        {
            String prestador = Prestador(documento);
            XmlNodeList declaracoes = documento.GetElementsByTagName("InfDeclaracaoPrestacaoServico");
            if (int.Parse(Texto(documento.DocumentElement, "QuantidadeRps")) != declaracoes.Count)
                throw new MensagemRetorno("E02", "QuantidadeRps difere do número de RPS do lote.", "Informe em QuantidadeRps o número de RPS enviados.");

            List<String> rpsDoLote = new List<String>();
            foreach (XmlElement declaracao in declaracoes)
            {
                String rps = Rps(declaracao);
                if (rpsDoLote.Contains(rps) || notas.Exists(n => n.Prestador == prestador && n.Rps == rps))
                    throw new MensagemRetorno("E03", "RPS " + rps + " já convertido em NFS-e.", "Envie o RPS com outro número.");
                rpsDoLote.Add(rps);
            }

            String protocolo = (++ultimoProtocolo).ToString();
            foreach (XmlElement declaracao in declaracoes)
            {
                Nfse nota = new Nfse();
                nota.Protocolo = protocolo;
                nota.Prestador = prestador;
                nota.Rps = Rps(declaracao);
                nota.Numero = notas.FindAll(n => n.Prestador == prestador).Count + 1;
                nota.CodigoVerificacao = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
                nota.DataEmissao = DateTime.Now;
                nota.Declaracao = declaracao.ParentNode.InnerXml;
                notas.Add(nota);
            }
            return "<NumeroLote>" + Texto(documento.DocumentElement, "NumeroLote") + "</NumeroLote><DataRecebimento>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataRecebimento><Protocolo>" + protocolo + "</Protocolo>";
        }

        private String ConsultaLote(XmlDocument documento)
        {
            String prestador = Prestador(documento);
            String protocolo = Texto(documento.DocumentElement, "Protocolo");
            List<Nfse> lote = notas.FindAll(n => n.Prestador == prestador && n.Protocolo == protocolo);
            if (lote.Count == 0)
                throw new MensagemRetorno("E04", "Protocolo " + protocolo + " não encontrado para o prestador.", "Consulte um protocolo recebido no envio do lote.");
            return "<Situacao>4</Situacao>" + ListaNfse(lote);
        }

        private String ConsultaRps(XmlDocument documento)
        {
            String prestador = Prestador(documento);
            String rps = Rps(documento.DocumentElement);
            Nfse nota = notas.Find(n => n.Prestador == prestador && n.Rps == rps);
            if (nota == null)
                throw new MensagemRetorno("E05", "RPS " + rps + " não encontrado para o prestador.", "Consulte um RPS enviado em lote.");
            return CompNfse(nota);
        }

        private String ConsultaFaixa(XmlDocument documento)
        {
            String prestador = Prestador(documento);
            int inicial = int.Parse(Texto(documento.DocumentElement, "NumeroNfseInicial"));
            int final = int.Parse(Texto(documento.DocumentElement, "NumeroNfseFinal"));
            List<Nfse> faixa = notas.FindAll(n => n.Prestador == prestador && n.Numero >= inicial && n.Numero <= final);
            if (faixa.Count == 0)
                throw new MensagemRetorno("E06", "Nenhuma NFS-e do prestador entre " + inicial + " e " + final + ".", "Consulte uma faixa de números emitidos.");
            return ListaNfse(faixa);
        }

        private String Cancela(XmlDocument documento)
        {
            String prestador = Prestador(documento);
            int numero = int.Parse(Texto(documento.DocumentElement, "Numero"));
            Nfse nota = notas.Find(n => n.Prestador == prestador && n.Numero == numero);
            if (nota == null)
                throw new MensagemRetorno("E07", "NFS-e " + numero + " não encontrada para o prestador.", "Informe o número de uma NFS-e emitida.");
            if (nota.Cancelada)
                throw new MensagemRetorno("E08", "NFS-e " + numero + " já cancelada.", "Nenhuma.");
            nota.Cancelada = true;
            return "<RetCancelamento><NfseCancelamento><Confirmacao><Pedido>" + documento.GetElementsByTagName("Pedido")[0].InnerXml + "</Pedido><DataHora>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataHora></Confirmacao></NfseCancelamento></RetCancelamento>";
        }

        private static String ListaNfse(List<Nfse> lista)
        {
            String retorno = "";
            foreach (Nfse nota in lista)
            {
                retorno += CompNfse(nota);
            }
            return "<ListaNfse>" + retorno + "</ListaNfse>";
        }

        private static String CompNfse(Nfse nota)
        {
            return "<CompNfse><Nfse><InfNfse><Numero>" + nota.Numero + "</Numero><CodigoVerificacao>" + nota.CodigoVerificacao + "</CodigoVerificacao><DataEmissao>" + nota.DataEmissao.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataEmissao><DeclaracaoPrestacaoServico>" + nota.Declaracao + "</DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse>";
        }

        /// <summary>The provider of a message: its first CpfCnpj and InscricaoMunicipal.</summary>
        private static String Prestador(XmlDocument documento)
        {
            return Texto(documento.DocumentElement, "CpfCnpj") + "/" + Texto(documento.DocumentElement, "InscricaoMunicipal");
        }

        /// <summary>Numero, Serie and Tipo of the first IdentificacaoRps under elemento.</summary>
        private static String Rps(XmlElement elemento)
        {
            XmlElement identificacao = (XmlElement)elemento.GetElementsByTagName("IdentificacaoRps")[0];
            return Texto(identificacao, "Numero") + "/" + Texto(identificacao, "Serie") + "/" + Texto(identificacao, "Tipo");
        }

        private static String Texto(XmlElement elemento, String nome)
        {
            XmlNode no = elemento.GetElementsByTagName(nome)[0];
            return no == null ? "" : no.InnerText.Trim();
        }

        private static String Escapa(String texto)
        {
            return texto.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
