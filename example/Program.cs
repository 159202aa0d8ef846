// The host's part: loads the plug-in as the integrator does, reads an ABRASF request file and
// calls the operation named on the command line.
// Uso: example.exe OPERACAO ARQUIVO.xml URL [CERTIFICADO.pfx SENHA]
// OPERACAO: enviar, enviarsincrono, consultarlote, consultarrps, consultarfaixa, cancelar
using nfsecomum;
using System;
using System.Security.Cryptography.X509Certificates;

namespace example
{
    /// <summary>
    /// Runs one NFS-e operation from the command line and prints the outcome. It creates the
    /// plug-in, prints the version and the two URLs it reports, and loads a certificate when enough
    /// arguments are given. It then turns the request file into the typed request for the chosen
    /// operation, wraps it in the matching Beltaro wrapper and calls the plug-in. The text the
    /// plug-in leaves in resposta is printed. The exit code is 1 for bad usage or an unknown
    /// operation, and 0 otherwise.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Reads the whole file into T with XmlSerializer, so the file's root element must match
        /// T's root mapping. A missing file or XML that does not match throws instead of returning
        /// null. The using block closes the reader even when deserialization fails.
        /// </summary>
        private static T Le<T>(String arquivo)
        {
            using (System.IO.StreamReader leitor = new System.IO.StreamReader(arquivo))
            {
                return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(leitor);
            }
        }

        public static int Main(String[] args)
        {
            // Operation, file and URL are the three required arguments. The certificate pair is
            // optional and checked further down.
            if (args.Length < 3)
            {
                Console.WriteLine("Uso: example.exe OPERACAO ARQUIVO.xml URL [CERTIFICADO.pfx SENHA]");
                return 1;
            }

            IPluginSolucao plugin = new plugins.plugin_infisc_v4_rtc();
            // The plug-in fills these through ref parameters, and C# requires ref arguments to be
            // assigned first, so each starts as "".
            String versao = "", producao = "", homologacao = "", resposta = "";
            plugin.Versao(ref versao);
            plugin.RetornaURLs(ref producao, ref homologacao);
            Console.WriteLine("Versao: " + versao);
            Console.WriteLine("Producao: " + producao);
            Console.WriteLine("Homologacao: " + homologacao);

            // A certificate is loaded only when both path and password are present. With exactly
            // four arguments, the path alone is ignored and null is passed to the plug-in.
            X509Certificate2 certificado = args.Length >= 5 ? new X509Certificate2(args[3], args[4]) : null;
            String arquivo = args[1], url = args[2];

            switch (args[0])
            {
                case "enviar":
                case "enviarsincrono":
                    BeltaroEnviarLoteRpsEnvio envio = new BeltaroEnviarLoteRpsEnvio();
                    envio.EnviarLoteRpsEnvio = Le<nfsetipos.EnviarLoteRpsEnvio>(arquivo);
                    // The two send operations share the same request object. The synchronous call
                    // also gets two fixed integer arguments, 5 and 1000.
                    if (args[0] == "enviar")
                        plugin.BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);
                    else
                        plugin.BeltaroEnviarLoteRpsSincrono(envio, url, certificado, 5, 1000, ref resposta);
                    break;
                case "consultarlote":
                    BeltaroConsultarLoteRpsEnvio consultaLote = new BeltaroConsultarLoteRpsEnvio();
                    consultaLote.ConsultarLoteRpsEnvio = Le<nfsetipos.ConsultarLoteRpsEnvio>(arquivo);
                    plugin.BeltaroConsultarLoteRps(consultaLote, url, certificado, ref resposta);
                    break;
                case "consultarrps":
                    BeltaroConsultarNfseRpsEnvio consultaRps = new BeltaroConsultarNfseRpsEnvio();
                    consultaRps.ConsultarNfseRpsEnvio = Le<nfsetipos.ConsultarNfseRpsEnvio>(arquivo);
                    plugin.BeltaroConsultarNfseRps(consultaRps, url, certificado, ref resposta);
                    break;
                case "consultarfaixa":
                    BeltaroConsultarNfseEnvio consultaFaixa = new BeltaroConsultarNfseEnvio();
                    consultaFaixa.ConsultarNfseFaixaEnvio = Le<nfsetipos.ConsultarNfseFaixaEnvio>(arquivo);
                    plugin.BeltaroConsultarNfse(consultaFaixa, url, certificado, ref resposta);
                    break;
                case "cancelar":
                    BeltaroCancelarNfseEnvio cancelamento = new BeltaroCancelarNfseEnvio();
                    cancelamento.CancelarNfseEnvio = Le<nfsetipos.CancelarNfseEnvio>(arquivo);
                    plugin.BeltaroCancelarNfse(cancelamento, url, certificado, ref resposta);
                    break;
                // An unknown operation returns 1 before any plug-in call, so no response is
                // printed.
                default:
                    Console.WriteLine("Operacao desconhecida: " + args[0]);
                    return 1;
            }

            // Exit code 0 is returned whatever text the plug-in put in resposta.
            Console.WriteLine("Resposta: " + resposta);
            return 0;
        }
    }
}
