/*
 * Models a flat table named by Definition.TableName as a TableAdapter with twenty string columns.
 * Each column is a private TableAdapterField built from the same-named entries of FieldsName and
 * FieldsDescription plus a numeric third argument. A public property per column reads through
 * GetString and writes to Value. The setters for CpfCnpj, NumeroDoIptu, Cep and IptuSecundario
 * pass the incoming text through RemoverCaracteresDoCpfCnpj before storing it, while every other
 * setter stores the text unchanged. The fields are the only state the class keeps, and no method
 * here depends on another having been called first.
 */
using System.Text;
using Obberel.DI;
using GaldeZa.DI.Dimob;

namespace GaldeZa.DI.DAI
{
    /// <summary>
    /// Each instance holds one row; callers fill it through the properties below and read values
    /// back as strings.
    /// </summary>
    public class DaiSpArquivoExcel : TableAdapter
    {
        /// <summary>
        /// Holds the table name handed to the base constructor, so it can be read without creating
        /// an instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DaiSpArquivoExcel";
        }        

        #region Campos

        /// <summary>
        /// Column identifiers, one per field below; each is spelled exactly like its property, and
        /// adding a column means adding matching entries here, in FieldsDescription, a field and a
        /// property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CpfCnpj = "CpfCnpj";
            public static readonly string MatrizFilial = "MatrizFilial";
            public static readonly string DataDaTrasacao = "DataDaTrasacao";
            public static readonly string CodigoDaNatureza = "CodigoDaNatureza";
            public static readonly string CodigoDaSituacao = "CodigoDaSituacao";                     
            public static readonly string NumeroDoIptu = "NumeroDoIptu";
            public static readonly string ValorDaTransacao = "ValorDaTransacao";
            public static readonly string Cep = "Cep";
            public static readonly string Logradouro = "Logradouro";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string TipoDoImovel = "TipoDoImovel";
            public static readonly string AreaUtilConstruida = "AreaUtilConstruida";
            public static readonly string AreaTotalConstruida = "AreaTotalConstruida";
            public static readonly string AreaDoTerreno = "AreaDoTerreno";
            public static readonly string QtdVagasGaragem = "QtdVagasGaragem";
            public static readonly string QtdDormitorios = "QtdDormitorios";
            public static readonly string QtdDeBanheiros = "QtdDeBanheiros";
            public static readonly string IptuSecundario = "IptuSecundario";
        }
        /// <summary>
        /// Human-readable labels paired by member name with FieldsName, so CpfCnpj here goes with
        /// CpfCnpj there when a field is built.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string CpfCnpj = "CPF/CNPJ";
            public static readonly string MatrizFilial = "MATRIZ/FILIAL";
            public static readonly string DataDaTrasacao = "DATA TRANSACAO";
            public static readonly string CodigoDaNatureza = "CODIGO NATUREZA";
            public static readonly string CodigoDaSituacao = "CODIGO SITUACAO";            
            public static readonly string NumeroDoIptu = "Nº IPTU";
            public static readonly string ValorDaTransacao = "VALOR TRANSACAO";
            public static readonly string Cep = "CEP";
            public static readonly string Logradouro = "LOGRADOURO";
            public static readonly string Numero = "NUMERO";
            public static readonly string Complemento = "COMPLEMENTO";
            public static readonly string Bairro = "BAIRRO";
            public static readonly string TipoDoImovel = "TIPO DE IMOVEL";
            public static readonly string AreaUtilConstruida = "AREA UTIL CONTRUIDA";
            public static readonly string AreaTotalConstruida = "AREA TOTAL CONSTRUIDA";
            public static readonly string AreaDoTerreno = "AREA TERRENO";
            public static readonly string QtdVagasGaragem = "QTD VAGAS GARAGEM";
            public static readonly string QtdDormitorios = "QTD DORMITORIOS";
            public static readonly string QtdDeBanheiros = "QTD BANHEIROS";
            public static readonly string IptuSecundario = "IPTU SECUNDARIO";
        }

        /// <summary>
        /// The third constructor argument differs by column: 20 for CpfCnpj, DataDaTrasacao, Cep
        /// and Numero, 200 for MatrizFilial, and 60 for all the rest.
        /// </summary>
        private readonly TableAdapterField m_CpfCnpj = new TableAdapterField(FieldsName.CpfCnpj, FieldsDescription.CpfCnpj, 20);
        /// <summary>
        /// The only column given 200 as its third argument; changing it alters this column alone.
        /// </summary>
        private readonly TableAdapterField m_MatrizFilial = new TableAdapterField(FieldsName.MatrizFilial, FieldsDescription.MatrizFilial, 200);
        private readonly TableAdapterField m_DataDaTrasacao = new TableAdapterField(FieldsName.DataDaTrasacao, FieldsDescription.DataDaTrasacao, 20);
        private readonly TableAdapterField m_CodigoDaNatureza = new TableAdapterField(FieldsName.CodigoDaNatureza, FieldsDescription.CodigoDaNatureza, 60);
        private readonly TableAdapterField m_CodigoDaSituacao = new TableAdapterField(FieldsName.CodigoDaSituacao, FieldsDescription.CodigoDaSituacao, 60);

        /// <summary>
        /// All fields are readonly, so each column object is created once per instance, and setters
        /// change its Value rather than replacing it.
        /// </summary>
        private readonly TableAdapterField m_NumeroDoIptu = new TableAdapterField(FieldsName.NumeroDoIptu, FieldsDescription.NumeroDoIptu, 60);
        private readonly TableAdapterField m_ValorDaTransacao = new TableAdapterField(FieldsName.ValorDaTransacao, FieldsDescription.ValorDaTransacao, 60);
        private readonly TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 20);
        private readonly TableAdapterField m_Logradouro = new TableAdapterField(FieldsName.Logradouro, FieldsDescription.Logradouro, 60);
        private readonly TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 20);
        private readonly TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 60);
        private readonly TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 60);
        private readonly TableAdapterField m_TipoDoImovel = new TableAdapterField(FieldsName.TipoDoImovel, FieldsDescription.TipoDoImovel, 60);
        private readonly TableAdapterField m_AreaUtilConstruida = new TableAdapterField(FieldsName.AreaUtilConstruida, FieldsDescription.AreaUtilConstruida, 60);
        private readonly TableAdapterField m_AreaTotalConstruida = new TableAdapterField(FieldsName.AreaTotalConstruida, FieldsDescription.AreaTotalConstruida, 60);
        private readonly TableAdapterField m_AreaDoTerreno = new TableAdapterField(FieldsName.AreaDoTerreno, FieldsDescription.AreaDoTerreno, 60);
        private readonly TableAdapterField m_QtdVagasGaragem = new TableAdapterField(FieldsName.QtdVagasGaragem, FieldsDescription.QtdVagasGaragem, 60);
        private readonly TableAdapterField m_QtdDormitorios = new TableAdapterField(FieldsName.QtdDormitorios, FieldsDescription.QtdDormitorios, 60);
        private readonly TableAdapterField m_QtdDeBanheiros = new TableAdapterField(FieldsName.QtdDeBanheiros, FieldsDescription.QtdDeBanheiros, 60);
        private readonly TableAdapterField m_IptuSecundario = new TableAdapterField(FieldsName.IptuSecundario, FieldsDescription.IptuSecundario, 60);
        #endregion

        /// <summary>
        /// Passes the table name and false to the base; the fields above are initialized before
        /// this constructor body runs.
        /// </summary>
        public DaiSpArquivoExcel()
           : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// The override has an empty body, so calling Create on this adapter does nothing beyond
        /// returning.
        /// </summary>
        public override void Create()
        {
        }

        #region Propriedades

        /// <summary>
        /// The value is passed through RemoverCaracteresDoCpfCnpj before it reaches the field, so a
        /// later get returns the processed text rather than what was assigned.
        /// </summary>
        public string CpfCnpj { get => m_CpfCnpj.GetString(); set => m_CpfCnpj.Value = value.RemoverCaracteresDoCpfCnpj(); }
        /// <summary>
        /// Plain pass-through: the string goes into Value as given, and the getter reads it back
        /// with GetString.
        /// </summary>
        public string MatrizFilial { get => m_MatrizFilial.GetString(); set => m_MatrizFilial.Value = value; }
        public string DataDaTrasacao { get => m_DataDaTrasacao.GetString(); set => m_DataDaTrasacao.Value = value; }
        public string CodigoDaNatureza { get => m_CodigoDaNatureza.GetString(); set => m_CodigoDaNatureza.Value = value; }
        public string CodigoDaSituacao { get => m_CodigoDaSituacao.GetString(); set => m_CodigoDaSituacao.Value = value; }        
        /// <summary>
        /// Like CpfCnpj, this setter runs RemoverCaracteresDoCpfCnpj on the input before storing
        /// it.
        /// </summary>
        public string NumeroDoIptu { get => m_NumeroDoIptu.GetString(); set => m_NumeroDoIptu.Value = value.RemoverCaracteresDoCpfCnpj(); }
        public string ValorDaTransacao { get => m_ValorDaTransacao.GetString(); set => m_ValorDaTransacao.Value = value; }
        /// <summary>
        /// Cep also goes through RemoverCaracteresDoCpfCnpj before storage.
        /// </summary>
        public string Cep { get => m_Cep.GetString(); set => m_Cep.Value = value.RemoverCaracteresDoCpfCnpj(); }
        public string Logradouro { get => m_Logradouro.GetString(); set => m_Logradouro.Value = value; }
        public string Numero { get => m_Numero.GetString(); set => m_Numero.Value = value; }
        public string Complemento { get => m_Complemento.GetString(); set => m_Complemento.Value = value; }
        public string Bairro { get => m_Bairro.GetString(); set => m_Bairro.Value = value; }
        public string TipoDoImovel { get => m_TipoDoImovel.GetString(); set => m_TipoDoImovel.Value = value; }
        public string AreaUtilConstruida { get => m_AreaUtilConstruida.GetString(); set => m_AreaUtilConstruida.Value = value; }
        public string AreaTotalConstruida { get => m_AreaTotalConstruida.GetString(); set => m_AreaTotalConstruida.Value = value; }
        public string AreaDoTerreno { get => m_AreaDoTerreno.GetString(); set => m_AreaDoTerreno.Value = value; }
        public string QtdVagasGaragem { get => m_QtdVagasGaragem.GetString(); set => m_QtdVagasGaragem.Value = value; }
        public string QtdDormitorios { get => m_QtdDormitorios.GetString(); set => m_QtdDormitorios.Value = value; }
        public string QtdDeBanheiros { get => m_QtdDeBanheiros.GetString(); set => m_QtdDeBanheiros.Value = value; }
        /// <summary>
        /// The fourth and last setter that applies RemoverCaracteresDoCpfCnpj; the other sixteen
        /// store input unchanged.
        /// </summary>
        public string IptuSecundario { get => m_IptuSecundario.GetString(); set => m_IptuSecundario.Value = value.RemoverCaracteresDoCpfCnpj(); }

        #endregion
    }
}
