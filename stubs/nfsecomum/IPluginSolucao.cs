// Stand-in for the NFS-e integrator's shared library (nfsecomum): the interface through which the
// host calls a city's plug-in, and the request wrappers it hands to it. Only what the plug-in uses.
using System;
using System.Security.Cryptography.X509Certificates;

namespace nfsecomum
{
    public interface IPluginSolucao
    {
        void Versao(ref String versao);

        void RetornaURLs(ref String producao, ref String homologacao);

        void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, String url, X509Certificate2 certificado, int tentativas, int intervalo, ref String resposta);

        void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, String url, X509Certificate2 certificado, ref String resposta);
    }

    public class BeltaroEnviarLoteRpsEnvio
    {
        public nfsetipos.EnviarLoteRpsEnvio EnviarLoteRpsEnvio;
    }

    public class BeltaroConsultarLoteRpsEnvio
    {
        public nfsetipos.ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio;
    }

    public class BeltaroConsultarNfseRpsEnvio
    {
        public nfsetipos.ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio;
    }

    public class BeltaroConsultarNfseEnvio
    {
        public nfsetipos.ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio;
    }

    public class BeltaroCancelarNfseEnvio
    {
        public nfsetipos.CancelarNfseEnvio CancelarNfseEnvio;
    }
}
