// Stand-in for the NFS-e integrator's shared library (nfsecomum): the generic helpers the
// plug-ins call. The per-company settings come from complementos.txt in the current folder,
// one "CNPJ;chave;valor" a line.
using System;

namespace Funcoes
{
    public static class FunGenericas
    {
        private const String ARQUIVO_COMPLEMENTOS = "complementos.txt";

        public static String BuscaComplementosConfigurador(String cnpj, String chave)
        {
            if (!System.IO.File.Exists(ARQUIVO_COMPLEMENTOS))
                return "";

            foreach (String linha in System.IO.File.ReadAllLines(ARQUIVO_COMPLEMENTOS))
            {
                String[] campos = linha.Split(new char[] { ';' }, 3);
                if (campos.Length == 3 && campos[0].Trim() == cnpj && campos[1].Trim() == chave)
                    return campos[2].Trim();
            }
            return "";
        }

        /// <summary>
        /// A number over 11 characters after trimming carries a 4-character year prefix: the
        /// prefix and the leading zeros go, so "202400000123" becomes "123".
        /// </summary>
        public static String retornaNumeroNfse(String numero)
        {
            if (numero.Trim().Length > 11)
            {
                numero = Int64.Parse(numero.Substring(4)).ToString();
            }
            return numero;
        }

        public static String retiraQuebraLinha(String texto)
        {
            return texto.Replace("\r", "").Replace("\n", "");
        }
    }
}
