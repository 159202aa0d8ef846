// Classes do schema da prefeitura (NFS-e padrão ABRASF 2.03 com o grupo IBSCBS da reforma tributária),
// no estilo do xsd.exe e reduzidas aos membros que o plugin preenche.
// Os elementos raiz não têm namespace: o plugin reescreve a tag raiz serializada e o namespace
// padrão do envelope SOAP passa a valer para o documento.
namespace nfse_infisc_v4_rtc
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable = false)]
    public partial class EnviarLoteRpsEnvio
    {
        /// <summary>
        /// LoteRps is the only child of the batch-send root. XmlSerializer leaves null reference
        /// fields out rather than writing them as nil, so a null LoteRps yields an empty root
        /// element.
        /// </summary>
        public tcLoteRps LoteRps;
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable = false)]
    public partial class ConsultarLoteRpsEnvio
    {
        /// <summary>
        /// XmlSerializer writes public fields as child elements in declaration order, so Prestador
        /// is written before Protocolo and reordering these fields reorders the XML.
        /// </summary>
        public tcIdentificacaoPrestador Prestador;

        /// <summary>
        /// A null Protocolo drops the element entirely, while an empty string writes an empty
        /// Protocolo element.
        /// </summary>
        public string Protocolo;
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable = false)]
    public partial class ConsultarNfseRpsEnvio
    {
        /// <summary>
        /// IdentificacaoRps is written before Prestador. Each is omitted when null.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;

        public tcIdentificacaoPrestador Prestador;
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable = false)]
    public partial class ConsultarNfseFaixaEnvio
    {
        public tcIdentificacaoPrestador Prestador;

        /// <summary>
        /// Faixa becomes one element whose children come from the nested anonymous type below:
        /// NumeroNfseInicial, then NumeroNfseFinal.
        /// </summary>
        public ConsultarNfseFaixaEnvioFaixa Faixa;

        /// <summary>
        /// Pagina is text, so it is written verbatim, e.g. "1", with no numeric check. Null omits
        /// it.
        /// </summary>
        public string Pagina;
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ConsultarNfseFaixaEnvioFaixa
    {
        /// <summary>
        /// Both bounds are strings copied as they are. Nothing here checks that the initial number
        /// is not above the final one.
        /// </summary>
        public string NumeroNfseInicial;

        public string NumeroNfseFinal;
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable = false)]
    public partial class CancelarNfseEnvio
    {
        /// <summary>
        /// Pedido is the cancel root's only child. When it is null, the root is written empty.
        /// </summary>
        public tcPedidoCancelamento Pedido;
    }

    public partial class tcLoteRps
    {
        /// <summary>
        /// The batch is written as NumeroLote, CpfCnpj, InscricaoMunicipal, QuantidadeRps,
        /// ListaRps, following field order.
        /// </summary>
        public string NumeroLote;

        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;

        /// <summary>
        /// An int with no Specified companion is always written, as 0 when unset. Nothing here ties
        /// it to ListaRps, so three Rps entries with QuantidadeRps left at 0 still serialize that
        /// way.
        /// </summary>
        public int QuantidadeRps;

        /// <summary>
        /// XmlArrayItem makes ListaRps a wrapper holding one Rps element per entry, e.g. two
        /// entries give ListaRps with two Rps children. A null array omits the wrapper, while an
        /// empty array writes it with no children.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Rps", IsNullable = false)]
        public tcDeclaracaoPrestacaoServico[] ListaRps;

        /// <summary>
        /// Id and versao are written as attributes on the LoteRps element, not as children. Each is
        /// skipped when null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao;
    }

    public partial class tcCpfCnpj
    {
        /// <summary>
        /// The two XmlElement attributes plus XmlChoiceIdentifier let one string be written as
        /// either a Cnpj or a Cpf element. The serializer reads ItemElementName to pick the tag on
        /// output and sets it from the tag found on input.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;

        /// <summary>
        /// XmlIgnore keeps the selector out of the XML. Its default is Cnpj, the first enum member,
        /// so a CPF stored in Item with this left unset comes out inside a Cnpj element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName;
    }

    /// <summary>
    /// IncludeInSchema=false keeps this helper out of generated schemas. The serializer matches its
    /// member names to the element names on tcCpfCnpj.Item, so a member cannot be renamed on its
    /// own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        Cnpj,

        Cpf,
    }

    public partial class tcDeclaracaoPrestacaoServico
    {
        /// <summary>
        /// Each Rps array entry holds exactly this one child element.
        /// </summary>
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
    }

    public partial class tcInfDeclaracaoPrestacaoServico
    {
        /// <summary>
        /// The declaration is written as Rps, Competencia, Servico, Prestador, Tomador,
        /// Intermediario and then the regime flags, while Id goes to an attribute.
        /// </summary>
        public tcInfRps Rps;

        /// <summary>
        /// DataType "date" writes only the calendar part, yyyy-MM-dd, and drops the time. DateTime
        /// is a value type, so it is always written, and an unset value comes out as 0001-01-01.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime Competencia;

        public tcDadosServico Servico;

        public tcIdentificacaoPrestador Prestador;

        public tcDadosTomador Tomador;

        public tcDadosIntermediario Intermediario;

        /// <summary>
        /// XmlSerializer pairs a field with a bool named FieldSpecified. RegimeEspecialTributacao
        /// is written only when that flag is true, and reading sets the flag whenever the element
        /// is present.
        /// </summary>
        public sbyte RegimeEspecialTributacao;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegimeEspecialTributacaoSpecified;

        /// <summary>
        /// OptanteSimplesNacional and IncentivoFiscal have no Specified flag. They are always
        /// written as their sbyte number, 0 when unset.
        /// </summary>
        public sbyte OptanteSimplesNacional;

        public sbyte IncentivoFiscal;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }

    public partial class tcInfRps
    {
        /// <summary>
        /// The RPS is written as IdentificacaoRps, DataEmissao, Status and RpsSubstituido. The date
        /// and Status are always present, and the date is written without its time.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DataEmissao;

        public sbyte Status;

        /// <summary>
        /// RpsSubstituido reuses the identification type, and a null value leaves the element out.
        /// </summary>
        public tcIdentificacaoRps RpsSubstituido;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }

    public partial class tcIdentificacaoRps
    {
        public string Numero;

        public string Serie;

        /// <summary>
        /// Tipo is always written, as 0 when unset.
        /// </summary>
        public sbyte Tipo;
    }

    public partial class tcDadosServico
    {
        /// <summary>
        /// Servico's children follow field order, ending with the IBSCBS group. Null strings and
        /// groups are omitted.
        /// </summary>
        public tcValoresDeclaracaoServico Valores;

        /// <summary>
        /// IssRetido is always written. ResponsavelRetencao appears only when
        /// ResponsavelRetencaoSpecified is true.
        /// </summary>
        public sbyte IssRetido;

        public sbyte ResponsavelRetencao;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResponsavelRetencaoSpecified;

        /// <summary>
        /// The enum is written as its XmlEnum text and has no flag. An unset value therefore writes
        /// "01.01", the text of the first member.
        /// </summary>
        public tsItemListaServico ItemListaServico;

        /// <summary>
        /// CodigoCnae is written only with CodigoCnaeSpecified true. Setting the number alone, e.g.
        /// 6201500, writes nothing.
        /// </summary>
        public int CodigoCnae;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCnaeSpecified;

        /// <summary>
        /// These strings are copied verbatim, with characters such as &amp; and &lt; escaped by the
        /// XML writer. Null omits the element.
        /// </summary>
        public string CodigoTributacaoMunicipio;

        public string CodigoNbs;

        public string Discriminacao;

        /// <summary>
        /// CodigoMunicipio is an int and always written, even as 0. CodigoPais, a string, appears
        /// only when not null.
        /// </summary>
        public int CodigoMunicipio;

        public string CodigoPais;

        /// <summary>
        /// ExigibilidadeISS is always written. MunicipioIncidencia depends on
        /// MunicipioIncidenciaSpecified.
        /// </summary>
        public sbyte ExigibilidadeISS;

        public int MunicipioIncidencia;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioIncidenciaSpecified;

        public string NumeroProcesso;

        /// <summary>
        /// The IBSCBS group comes last inside Servico and only when not null.
        /// </summary>
        public TCRTCInfoIBSCBS IBSCBS;
    }

    public partial class tcValoresDeclaracaoServico
    {
        /// <summary>
        /// ValorServicos has no flag and is always written. Decimals are written with the invariant
        /// culture and keep their scale, e.g. 1500.50m gives "1500.50".
        /// </summary>
        public decimal ValorServicos;

        /// <summary>
        /// Each value below that has a Specified flag is written only when its flag is true. For
        /// example, ValorIss = 30m with ValorIssSpecified false produces no ValorIss element.
        /// </summary>
        public decimal ValorDeducoes;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDeducoesSpecified;

        public decimal ValorPis;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPisSpecified;

        public decimal ValorCofins;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCofinsSpecified;

        public decimal ValorInss;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorInssSpecified;

        public decimal ValorIr;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIrSpecified;

        public decimal ValorCsll;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCsllSpecified;

        public decimal OutrasRetencoes;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutrasRetencoesSpecified;

        public decimal ValorIss;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIssSpecified;

        /// <summary>
        /// Aliquota is written as held, e.g. 2.5m gives "2.5", with no scaling to a fraction or
        /// percentage here.
        /// </summary>
        public decimal Aliquota;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified;

        public decimal DescontoIncondicionado;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoIncondicionadoSpecified;

        /// <summary>
        /// DescontoCondicionado has no flag, so it is always written last in Valores, as 0 when
        /// unset.
        /// </summary>
        public decimal DescontoCondicionado;
    }

    public partial class tcIdentificacaoPrestador
    {
        /// <summary>
        /// The provider is written as CpfCnpj, then InscricaoMunicipal. Each is omitted when null.
        /// </summary>
        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;
    }

    public partial class tcDadosTomador
    {
        /// <summary>
        /// The taker's parts are written in field order, and any null part is left out.
        /// </summary>
        public tcIdentificacaoTomador IdentificacaoTomador;

        public string RazaoSocial;

        public tcEndereco Endereco;

        public tcContato Contato;
    }

    public partial class tcIdentificacaoTomador
    {
        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;
    }

    public partial class tcEndereco
    {
        /// <summary>
        /// The address strings are copied verbatim, and null ones are omitted.
        /// </summary>
        public string Endereco;

        public string Numero;

        public string Complemento;

        public string Bairro;

        /// <summary>
        /// CodigoMunicipio and Uf are each written only when their Specified flag is true. Cep
        /// comes last.
        /// </summary>
        public int CodigoMunicipio;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoMunicipioSpecified;

        /// <summary>
        /// tsUf has no XmlEnum text, so the member name is written, e.g. SP gives "SP". The default
        /// is AC.
        /// </summary>
        public tsUf Uf;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UfSpecified;

        public string CodigoPais;

        public string Cep;
    }

    public partial class tcContato
    {
        /// <summary>
        /// Telefone and Email are free text, and either may be null and omitted.
        /// </summary>
        public string Telefone;

        public string Email;
    }

    public partial class tcDadosIntermediario
    {
        /// <summary>
        /// CodigoMunicipio has no flag, so an intermediary is always written with a municipality
        /// code, 0 when unset.
        /// </summary>
        public tcIdentificacaoIntermediario IdentificacaoIntermediario;

        public string RazaoSocial;

        public int CodigoMunicipio;
    }

    public partial class tcIdentificacaoIntermediario
    {
        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;
    }

    public partial class tcPedidoCancelamento
    {
        /// <summary>
        /// Pedido only wraps InfPedidoCancelamento, whose Id is written as an attribute.
        /// </summary>
        public tcInfPedidoCancelamento InfPedidoCancelamento;
    }

    public partial class tcInfPedidoCancelamento
    {
        public tcIdentificacaoNfse IdentificacaoNfse;

        /// <summary>
        /// CodigoCancelamento is always written, as 0 when unset.
        /// </summary>
        public sbyte CodigoCancelamento;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }

    public partial class tcIdentificacaoNfse
    {
        /// <summary>
        /// The note is identified by Numero, CpfCnpj, InscricaoMunicipal and CodigoMunicipio in
        /// that order. The last of these is always written.
        /// </summary>
        public string Numero;

        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;

        public int CodigoMunicipio;
    }

    public partial class tcInfNfse
    {
    }

    public partial class TCRTCInfoIBSCBS
    {
        /// <summary>
        /// The group is written as finNFSe, indFinal, cIndOp, tpOper, gRefNFSe, tpEnteGov, indDest,
        /// valores. Enums without flags are always written.
        /// </summary>
        public TSRTCFinNFSe finNFSe;

        public TSRTCIndFinal indFinal;

        public string cIndOp;

        public TSRTCTpOper tpOper;

        /// <summary>
        /// tpOper is written only with tpOperSpecified true. Otherwise the element is left out,
        /// whatever value the field holds.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpOperSpecified;

        /// <summary>
        /// gRefNFSe becomes a wrapper with one refNFSe child per string. A null array omits it.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("refNFSe", IsNullable = false)]
        public string[] gRefNFSe;

        /// <summary>
        /// tpEnteGov and indDest have no flags. Left unset, they write "1" (Item1) and "0" (Item0).
        /// </summary>
        public TSRTCTpEnteGov tpEnteGov;

        public TSRTCIndDest indDest;

        /// <summary>
        /// The values nest as valores, trib, gIBSCBS, then CST and cClassTrib. A null at any level
        /// ends the nesting there.
        /// </summary>
        public TCRTCInfoValoresIBSCBS valores;
    }

    public partial class TCRTCInfoValoresIBSCBS
    {
        public TCRTCInfoTributosIBSCBS trib;
    }

    public partial class TCRTCInfoTributosIBSCBS
    {
        public TCRTCInfoTributosSitClas gIBSCBS;
    }

    public partial class TCRTCInfoTributosSitClas
    {
        /// <summary>
        /// CST and cClassTrib are written as the text given, with no format check.
        /// </summary>
        public string CST;

        public string cClassTrib;
    }

    /// <summary>
    /// XmlEnum maps each member to its text. With one member, finNFSe can only be written as "0".
    /// </summary>
    public enum TSRTCFinNFSe
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0
    }

    public enum TSRTCIndFinal
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,

        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1
    }

    /// <summary>
    /// tpOper is written as "1" to "5". Its default, Item1, gives "1" once tpOperSpecified is set.
    /// </summary>
    public enum TSRTCTpOper
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,

        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,

        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5
    }

    public enum TSRTCTpEnteGov
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,

        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,

        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4
    }

    public enum TSRTCIndDest
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,

        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1
    }

    /// <summary>
    /// Member names drop the dot and XmlEnum restores it, e.g. Item0101 is written as "01.01". Only
    /// listed codes round-trip, so reading text not listed, such as "03.01", throws.
    /// </summary>
    public enum tsItemListaServico
    {
        [System.Xml.Serialization.XmlEnumAttribute("01.01")]
        Item0101,

        [System.Xml.Serialization.XmlEnumAttribute("01.02")]
        Item0102,

        [System.Xml.Serialization.XmlEnumAttribute("01.03")]
        Item0103,

        [System.Xml.Serialization.XmlEnumAttribute("01.04")]
        Item0104,

        [System.Xml.Serialization.XmlEnumAttribute("01.05")]
        Item0105,

        [System.Xml.Serialization.XmlEnumAttribute("01.06")]
        Item0106,

        [System.Xml.Serialization.XmlEnumAttribute("01.07")]
        Item0107,

        [System.Xml.Serialization.XmlEnumAttribute("01.08")]
        Item0108,

        [System.Xml.Serialization.XmlEnumAttribute("02.01")]
        Item0201,

        [System.Xml.Serialization.XmlEnumAttribute("03.02")]
        Item0302,

        [System.Xml.Serialization.XmlEnumAttribute("03.03")]
        Item0303,

        [System.Xml.Serialization.XmlEnumAttribute("03.04")]
        Item0304,

        [System.Xml.Serialization.XmlEnumAttribute("03.05")]
        Item0305,

        [System.Xml.Serialization.XmlEnumAttribute("04.01")]
        Item0401,

        [System.Xml.Serialization.XmlEnumAttribute("04.02")]
        Item0402,

        [System.Xml.Serialization.XmlEnumAttribute("04.03")]
        Item0403,

        [System.Xml.Serialization.XmlEnumAttribute("04.04")]
        Item0404,

        [System.Xml.Serialization.XmlEnumAttribute("04.05")]
        Item0405,

        [System.Xml.Serialization.XmlEnumAttribute("04.06")]
        Item0406,

        [System.Xml.Serialization.XmlEnumAttribute("04.07")]
        Item0407,

        [System.Xml.Serialization.XmlEnumAttribute("04.08")]
        Item0408,

        [System.Xml.Serialization.XmlEnumAttribute("04.09")]
        Item0409,

        [System.Xml.Serialization.XmlEnumAttribute("04.10")]
        Item0410,

        [System.Xml.Serialization.XmlEnumAttribute("04.11")]
        Item0411,

        [System.Xml.Serialization.XmlEnumAttribute("04.12")]
        Item0412,

        [System.Xml.Serialization.XmlEnumAttribute("04.13")]
        Item0413,

        [System.Xml.Serialization.XmlEnumAttribute("04.14")]
        Item0414,

        [System.Xml.Serialization.XmlEnumAttribute("04.15")]
        Item0415,

        [System.Xml.Serialization.XmlEnumAttribute("04.16")]
        Item0416,

        [System.Xml.Serialization.XmlEnumAttribute("04.17")]
        Item0417,

        [System.Xml.Serialization.XmlEnumAttribute("04.18")]
        Item0418,

        [System.Xml.Serialization.XmlEnumAttribute("04.19")]
        Item0419,

        [System.Xml.Serialization.XmlEnumAttribute("04.20")]
        Item0420,

        [System.Xml.Serialization.XmlEnumAttribute("04.21")]
        Item0421,

        [System.Xml.Serialization.XmlEnumAttribute("04.22")]
        Item0422,

        [System.Xml.Serialization.XmlEnumAttribute("04.23")]
        Item0423,

        [System.Xml.Serialization.XmlEnumAttribute("05.01")]
        Item0501,

        [System.Xml.Serialization.XmlEnumAttribute("05.02")]
        Item0502,

        [System.Xml.Serialization.XmlEnumAttribute("05.03")]
        Item0503,

        [System.Xml.Serialization.XmlEnumAttribute("05.04")]
        Item0504,

        [System.Xml.Serialization.XmlEnumAttribute("05.05")]
        Item0505,

        [System.Xml.Serialization.XmlEnumAttribute("05.06")]
        Item0506,

        [System.Xml.Serialization.XmlEnumAttribute("05.07")]
        Item0507,

        [System.Xml.Serialization.XmlEnumAttribute("05.08")]
        Item0508,

        [System.Xml.Serialization.XmlEnumAttribute("05.09")]
        Item0509,

        [System.Xml.Serialization.XmlEnumAttribute("06.01")]
        Item0601,

        [System.Xml.Serialization.XmlEnumAttribute("06.02")]
        Item0602,

        [System.Xml.Serialization.XmlEnumAttribute("06.03")]
        Item0603,

        [System.Xml.Serialization.XmlEnumAttribute("06.04")]
        Item0604,

        [System.Xml.Serialization.XmlEnumAttribute("06.05")]
        Item0605,

        [System.Xml.Serialization.XmlEnumAttribute("07.01")]
        Item0701,

        [System.Xml.Serialization.XmlEnumAttribute("07.02")]
        Item0702,

        [System.Xml.Serialization.XmlEnumAttribute("07.03")]
        Item0703,

        [System.Xml.Serialization.XmlEnumAttribute("07.04")]
        Item0704,

        [System.Xml.Serialization.XmlEnumAttribute("07.05")]
        Item0705,

        [System.Xml.Serialization.XmlEnumAttribute("07.06")]
        Item0706,

        [System.Xml.Serialization.XmlEnumAttribute("07.07")]
        Item0707,

        [System.Xml.Serialization.XmlEnumAttribute("07.08")]
        Item0708,

        [System.Xml.Serialization.XmlEnumAttribute("07.09")]
        Item0709,

        [System.Xml.Serialization.XmlEnumAttribute("07.10")]
        Item0710,

        [System.Xml.Serialization.XmlEnumAttribute("07.11")]
        Item0711,

        [System.Xml.Serialization.XmlEnumAttribute("07.12")]
        Item0712,

        [System.Xml.Serialization.XmlEnumAttribute("07.13")]
        Item0713,

        [System.Xml.Serialization.XmlEnumAttribute("07.16")]
        Item0716,

        [System.Xml.Serialization.XmlEnumAttribute("07.17")]
        Item0717,

        [System.Xml.Serialization.XmlEnumAttribute("07.18")]
        Item0718,

        [System.Xml.Serialization.XmlEnumAttribute("07.19")]
        Item0719,

        [System.Xml.Serialization.XmlEnumAttribute("07.20")]
        Item0720,

        [System.Xml.Serialization.XmlEnumAttribute("07.21")]
        Item0721,

        [System.Xml.Serialization.XmlEnumAttribute("07.22")]
        Item0722,

        [System.Xml.Serialization.XmlEnumAttribute("08.01")]
        Item0801,

        [System.Xml.Serialization.XmlEnumAttribute("08.02")]
        Item0802,

        [System.Xml.Serialization.XmlEnumAttribute("09.01")]
        Item0901,

        [System.Xml.Serialization.XmlEnumAttribute("09.02")]
        Item0902,

        [System.Xml.Serialization.XmlEnumAttribute("09.03")]
        Item0903,

        [System.Xml.Serialization.XmlEnumAttribute("10.01")]
        Item1001,

        [System.Xml.Serialization.XmlEnumAttribute("10.02")]
        Item1002,

        [System.Xml.Serialization.XmlEnumAttribute("10.03")]
        Item1003,

        [System.Xml.Serialization.XmlEnumAttribute("10.04")]
        Item1004,

        [System.Xml.Serialization.XmlEnumAttribute("10.05")]
        Item1005,

        [System.Xml.Serialization.XmlEnumAttribute("10.06")]
        Item1006,

        [System.Xml.Serialization.XmlEnumAttribute("10.07")]
        Item1007,

        [System.Xml.Serialization.XmlEnumAttribute("10.08")]
        Item1008,

        [System.Xml.Serialization.XmlEnumAttribute("10.09")]
        Item1009,

        [System.Xml.Serialization.XmlEnumAttribute("10.10")]
        Item1010,

        [System.Xml.Serialization.XmlEnumAttribute("11.01")]
        Item1101,

        [System.Xml.Serialization.XmlEnumAttribute("11.02")]
        Item1102,

        [System.Xml.Serialization.XmlEnumAttribute("11.03")]
        Item1103,

        [System.Xml.Serialization.XmlEnumAttribute("11.04")]
        Item1104,

        [System.Xml.Serialization.XmlEnumAttribute("12.01")]
        Item1201,

        [System.Xml.Serialization.XmlEnumAttribute("12.02")]
        Item1202,

        [System.Xml.Serialization.XmlEnumAttribute("12.03")]
        Item1203,

        [System.Xml.Serialization.XmlEnumAttribute("12.04")]
        Item1204,

        [System.Xml.Serialization.XmlEnumAttribute("12.05")]
        Item1205,

        [System.Xml.Serialization.XmlEnumAttribute("12.06")]
        Item1206,

        [System.Xml.Serialization.XmlEnumAttribute("12.07")]
        Item1207,

        [System.Xml.Serialization.XmlEnumAttribute("12.08")]
        Item1208,

        [System.Xml.Serialization.XmlEnumAttribute("12.09")]
        Item1209,

        [System.Xml.Serialization.XmlEnumAttribute("12.10")]
        Item1210,

        [System.Xml.Serialization.XmlEnumAttribute("12.11")]
        Item1211,

        [System.Xml.Serialization.XmlEnumAttribute("12.12")]
        Item1212,

        [System.Xml.Serialization.XmlEnumAttribute("12.13")]
        Item1213,

        [System.Xml.Serialization.XmlEnumAttribute("12.14")]
        Item1214,

        [System.Xml.Serialization.XmlEnumAttribute("12.15")]
        Item1215,

        [System.Xml.Serialization.XmlEnumAttribute("12.16")]
        Item1216,

        [System.Xml.Serialization.XmlEnumAttribute("12.17")]
        Item1217,

        [System.Xml.Serialization.XmlEnumAttribute("13.02")]
        Item1302,

        [System.Xml.Serialization.XmlEnumAttribute("13.03")]
        Item1303,

        [System.Xml.Serialization.XmlEnumAttribute("13.04")]
        Item1304,

        [System.Xml.Serialization.XmlEnumAttribute("13.05")]
        Item1305,

        [System.Xml.Serialization.XmlEnumAttribute("14.01")]
        Item1401,

        [System.Xml.Serialization.XmlEnumAttribute("14.02")]
        Item1402,

        [System.Xml.Serialization.XmlEnumAttribute("14.03")]
        Item1403,

        [System.Xml.Serialization.XmlEnumAttribute("14.04")]
        Item1404,

        [System.Xml.Serialization.XmlEnumAttribute("14.05")]
        Item1405,

        [System.Xml.Serialization.XmlEnumAttribute("14.06")]
        Item1406,

        [System.Xml.Serialization.XmlEnumAttribute("14.07")]
        Item1407,

        [System.Xml.Serialization.XmlEnumAttribute("14.08")]
        Item1408,

        [System.Xml.Serialization.XmlEnumAttribute("14.09")]
        Item1409,

        [System.Xml.Serialization.XmlEnumAttribute("14.10")]
        Item1410,

        [System.Xml.Serialization.XmlEnumAttribute("14.11")]
        Item1411,

        [System.Xml.Serialization.XmlEnumAttribute("14.12")]
        Item1412,

        [System.Xml.Serialization.XmlEnumAttribute("14.13")]
        Item1413,

        [System.Xml.Serialization.XmlEnumAttribute("15.01")]
        Item1501,

        [System.Xml.Serialization.XmlEnumAttribute("15.02")]
        Item1502,

        [System.Xml.Serialization.XmlEnumAttribute("15.03")]
        Item1503,

        [System.Xml.Serialization.XmlEnumAttribute("15.04")]
        Item1504,

        [System.Xml.Serialization.XmlEnumAttribute("15.05")]
        Item1505,

        [System.Xml.Serialization.XmlEnumAttribute("15.06")]
        Item1506,

        [System.Xml.Serialization.XmlEnumAttribute("15.07")]
        Item1507,

        [System.Xml.Serialization.XmlEnumAttribute("15.08")]
        Item1508,

        [System.Xml.Serialization.XmlEnumAttribute("15.09")]
        Item1509,

        [System.Xml.Serialization.XmlEnumAttribute("15.10")]
        Item1510,

        [System.Xml.Serialization.XmlEnumAttribute("15.11")]
        Item1511,

        [System.Xml.Serialization.XmlEnumAttribute("15.12")]
        Item1512,

        [System.Xml.Serialization.XmlEnumAttribute("15.13")]
        Item1513,

        [System.Xml.Serialization.XmlEnumAttribute("15.14")]
        Item1514,

        [System.Xml.Serialization.XmlEnumAttribute("15.15")]
        Item1515,

        [System.Xml.Serialization.XmlEnumAttribute("15.16")]
        Item1516,

        [System.Xml.Serialization.XmlEnumAttribute("15.17")]
        Item1517,

        [System.Xml.Serialization.XmlEnumAttribute("15.18")]
        Item1518,

        [System.Xml.Serialization.XmlEnumAttribute("16.01")]
        Item1601,

        [System.Xml.Serialization.XmlEnumAttribute("17.01")]
        Item1701,

        [System.Xml.Serialization.XmlEnumAttribute("17.02")]
        Item1702,

        [System.Xml.Serialization.XmlEnumAttribute("17.03")]
        Item1703,

        [System.Xml.Serialization.XmlEnumAttribute("17.04")]
        Item1704,

        [System.Xml.Serialization.XmlEnumAttribute("17.05")]
        Item1705,

        [System.Xml.Serialization.XmlEnumAttribute("17.06")]
        Item1706,

        [System.Xml.Serialization.XmlEnumAttribute("17.08")]
        Item1708,

        [System.Xml.Serialization.XmlEnumAttribute("17.09")]
        Item1709,

        [System.Xml.Serialization.XmlEnumAttribute("17.10")]
        Item1710,

        [System.Xml.Serialization.XmlEnumAttribute("17.11")]
        Item1711,

        [System.Xml.Serialization.XmlEnumAttribute("17.12")]
        Item1712,

        [System.Xml.Serialization.XmlEnumAttribute("17.13")]
        Item1713,

        [System.Xml.Serialization.XmlEnumAttribute("17.14")]
        Item1714,

        [System.Xml.Serialization.XmlEnumAttribute("17.15")]
        Item1715,

        [System.Xml.Serialization.XmlEnumAttribute("17.16")]
        Item1716,

        [System.Xml.Serialization.XmlEnumAttribute("17.17")]
        Item1717,

        [System.Xml.Serialization.XmlEnumAttribute("17.18")]
        Item1718,

        [System.Xml.Serialization.XmlEnumAttribute("17.19")]
        Item1719,

        [System.Xml.Serialization.XmlEnumAttribute("17.20")]
        Item1720,

        [System.Xml.Serialization.XmlEnumAttribute("17.21")]
        Item1721,

        [System.Xml.Serialization.XmlEnumAttribute("17.22")]
        Item1722,

        [System.Xml.Serialization.XmlEnumAttribute("17.23")]
        Item1723,

        [System.Xml.Serialization.XmlEnumAttribute("17.24")]
        Item1724,

        [System.Xml.Serialization.XmlEnumAttribute("18.01")]
        Item1801,

        [System.Xml.Serialization.XmlEnumAttribute("19.01")]
        Item1901,

        [System.Xml.Serialization.XmlEnumAttribute("20.01")]
        Item2001,

        [System.Xml.Serialization.XmlEnumAttribute("20.02")]
        Item2002,

        [System.Xml.Serialization.XmlEnumAttribute("20.03")]
        Item2003,

        [System.Xml.Serialization.XmlEnumAttribute("21.01")]
        Item2101,

        [System.Xml.Serialization.XmlEnumAttribute("22.01")]
        Item2201,

        [System.Xml.Serialization.XmlEnumAttribute("23.01")]
        Item2301,

        [System.Xml.Serialization.XmlEnumAttribute("24.01")]
        Item2401,

        [System.Xml.Serialization.XmlEnumAttribute("25.01")]
        Item2501,

        [System.Xml.Serialization.XmlEnumAttribute("25.02")]
        Item2502,

        [System.Xml.Serialization.XmlEnumAttribute("25.03")]
        Item2503,

        [System.Xml.Serialization.XmlEnumAttribute("25.04")]
        Item2504,

        [System.Xml.Serialization.XmlEnumAttribute("26.01")]
        Item2601,

        [System.Xml.Serialization.XmlEnumAttribute("27.01")]
        Item2701,

        [System.Xml.Serialization.XmlEnumAttribute("28.01")]
        Item2801,

        [System.Xml.Serialization.XmlEnumAttribute("29.01")]
        Item2901,

        [System.Xml.Serialization.XmlEnumAttribute("30.01")]
        Item3001,

        [System.Xml.Serialization.XmlEnumAttribute("31.01")]
        Item3101,

        [System.Xml.Serialization.XmlEnumAttribute("32.01")]
        Item3201,

        [System.Xml.Serialization.XmlEnumAttribute("33.01")]
        Item3301,

        [System.Xml.Serialization.XmlEnumAttribute("34.01")]
        Item3401,

        [System.Xml.Serialization.XmlEnumAttribute("35.01")]
        Item3501,

        [System.Xml.Serialization.XmlEnumAttribute("36.01")]
        Item3601,

        [System.Xml.Serialization.XmlEnumAttribute("37.01")]
        Item3701,

        [System.Xml.Serialization.XmlEnumAttribute("38.01")]
        Item3801,

        [System.Xml.Serialization.XmlEnumAttribute("39.01")]
        Item3901,

        [System.Xml.Serialization.XmlEnumAttribute("40.01")]
        Item4001
    }

    /// <summary>
    /// Without XmlEnum attributes, each state is read and written by its member name. Text outside
    /// these names fails to deserialize.
    /// </summary>
    public enum tsUf
    {
        AC,
        AL,
        AM,
        AP,
        BA,
        CE,
        DF,
        ES,
        GO,
        MA,
        MG,
        MS,
        MT,
        PA,
        PB,
        PE,
        PI,
        PR,
        RJ,
        RN,
        RO,
        RR,
        RS,
        SC,
        SE,
        SP,
        TO,
        EX
    }
}
