// Stand-in for the NFS-e integrator's shared library (nfsecomum): the XML signer the plug-ins
// call, an enveloped XML-DSig signature per element made with the company's certificate.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace nfsecomum
{
    public static class AssinadorXml
    {
        /// <summary>
        /// Finds the referenced element by its atributoId attribute, whatever the value: the
        /// default lookup refuses an Id that is not an NCName, such as "cancelamento:123".
        /// </summary>
        private class SignedXmlPorAtributo : SignedXml
        {
            private readonly String atributoId;

            public SignedXmlPorAtributo(XmlDocument documento, String atributoId) : base(documento)
            {
                this.atributoId = atributoId;
            }

            public override XmlElement GetIdElement(XmlDocument documento, String id)
            {
                foreach (XmlElement elemento in documento.GetElementsByTagName("*"))
                {
                    if (elemento.GetAttribute(atributoId) == id)
                        return elemento;
                }
                return null;
            }
        }

        /// <summary>
        /// Signs every element named tag. The Reference is "#" plus the element's atributoId
        /// value, or the whole document when atributoId is null. The Signature is inserted right
        /// after the signed element. complemento is passed as null by every caller and unused.
        /// </summary>
        public static void AssinaXML(X509Certificate2 certificado, String tag, String atributoId, String complemento, ref XmlDocument documento)
        {
            List<XmlElement> elementos = new List<XmlElement>();
            foreach (XmlElement elemento in documento.GetElementsByTagName(tag))
            {
                elementos.Add(elemento);
            }

            foreach (XmlElement elemento in elementos)
            {
                SignedXml assinatura = new SignedXmlPorAtributo(documento, atributoId);
                assinatura.SigningKey = certificado.PrivateKey;

                Reference referencia = new Reference(atributoId == null ? "" : "#" + elemento.GetAttribute(atributoId));
                referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                referencia.AddTransform(new XmlDsigC14NTransform());
                assinatura.AddReference(referencia);

                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));
                assinatura.KeyInfo = keyInfo;

                assinatura.ComputeSignature();
                elemento.ParentNode.InsertAfter(documento.ImportNode(assinatura.GetXml(), true), elemento);
            }
        }
    }
}
