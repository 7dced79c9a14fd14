/*
 * Declares a wide temporary table of document, party, date and amount columns: sixty-five column
 * names in FieldsName and one readonly TableAdapterField for each of them. Every name is used by
 * exactly one field, and each field takes its column name from FieldsName instead of a literal.
 * The class does not implement ICreateIndex, so unlike MVF5 it supplies no index statements. Its
 * only behaviour is handing the table name and a false flag to the base constructor. All other
 * work is done by the base class with these field definitions.
 */
namespace GaldeZa.DI.TabelasTemporarias
{
    public class MovImpostosRetidos
        : GaldeZaTabelaTemporaria
    {
        /// <summary>
        /// The values come from nameof, so each string equals its identifier, and the field members
        /// use these constants rather than repeating literals. Two entries, BaseIr and TotalIr, are
        /// used by members with different names, m_BaseRet and m_TotalRet. To find where a column
        /// is defined, search for the FieldsName entry, not for an m_ member with the same suffix.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = nameof(Computador);
            public static readonly string Usuario = nameof(Usuario);
            public static readonly string Entidade = nameof(Entidade);
            public static readonly string ObjType = nameof(ObjType);
            public static readonly string DocEntry = nameof(DocEntry);
            public static readonly string Serial = nameof(Serial);
            public static readonly string Cardcode = nameof(Cardcode);
            public static readonly string CardName = nameof(CardName);
            public static readonly string Pagador = nameof(Pagador);
            public static readonly string IndicadorNatureza = nameof(IndicadorNatureza);
            public static readonly string DtRetencao = nameof(DtRetencao);
            public static readonly string BaseIr = nameof(BaseIr);
            public static readonly string TotalIr = nameof(TotalIr);
            public static readonly string CodigoReceita = nameof(CodigoReceita);
            public static readonly string DescReceita = nameof(DescReceita);
            public static readonly string IndNatRec = nameof(IndNatRec);
            public static readonly string CNPJ = nameof(CNPJ);
            public static readonly string CPF = nameof(CPF);
            public static readonly string IdEstrangeiro = nameof(IdEstrangeiro);
            public static readonly string IndDec = nameof(IndDec);
            public static readonly string PrjCode = nameof(PrjCode);
            public static readonly string TipoRendimento = nameof(TipoRendimento);
            public static readonly string DocDate = nameof(DocDate);
            public static readonly string DocLanc = nameof(DocLanc);
            public static readonly string SeriesStr = nameof(SeriesStr);
            public static readonly string SubStr = nameof(SubStr);
            public static readonly string EspecieDoc = nameof(EspecieDoc);
            public static readonly string Model = nameof(Model);
            public static readonly string InscrEstadual = nameof(InscrEstadual);
            public static readonly string Estado = nameof(Estado);
            public static readonly string Pais = nameof(Pais);
            public static readonly string TypeIRF = nameof(TypeIRF);
            public static readonly string BasePISRF = nameof(BasePISRF);
            public static readonly string AliqPISRF = nameof(AliqPISRF);
            public static readonly string ValorPISRF = nameof(ValorPISRF);
            public static readonly string BaseCOFINSRF = nameof(BaseCOFINSRF);
            public static readonly string AliqCOFINSRF = nameof(AliqCOFINSRF);
            public static readonly string ValorCOFINSRF = nameof(ValorCOFINSRF);
            public static readonly string BaseCSLLRF = nameof(BaseCSLLRF);
            public static readonly string AliqCSLLRF = nameof(AliqCSLLRF);
            public static readonly string ValorCSLLRF = nameof(ValorCSLLRF);
            public static readonly string BaseINSSRF = nameof(BaseINSSRF);
            public static readonly string AliqINSSRF = nameof(AliqINSSRF);
            public static readonly string ValorINSSRF = nameof(ValorINSSRF);
            public static readonly string BaseIRRF = nameof(BaseIRRF);
            public static readonly string AliqIRRF = nameof(AliqIRRF);
            public static readonly string ValorIRRF = nameof(ValorIRRF);
            public static readonly string BaseFUNRURALRF = nameof(BaseFUNRURALRF);
            public static readonly string AliqFUNRURALRF = nameof(AliqFUNRURALRF);
            public static readonly string ValorFUNRURALRF = nameof(ValorFUNRURALRF);
            public static readonly string BaseCSRF = nameof(BaseCSRF);
            public static readonly string AliqCSRF = nameof(AliqCSRF);
            public static readonly string ValorCSRF = nameof(ValorCSRF);
            public static readonly string BaseICMSDesonRF = nameof(BaseICMSDesonRF);
            public static readonly string AliqICMSDesonRF = nameof(AliqICMSDesonRF);
            public static readonly string ValorICMSDesonRF = nameof(ValorICMSDesonRF);
            public static readonly string BaseISSRF = nameof(BaseISSRF);
            public static readonly string AliqISSRF = nameof(AliqISSRF);
            public static readonly string ValorISSRF = nameof(ValorISSRF);
            public static readonly string TotalDocumento = nameof(TotalDocumento);
            public static readonly string TotalRecebidoPago = nameof(TotalRecebidoPago);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string EntidadeCnpj = nameof(EntidadeCnpj);
            public static readonly string TaxDate = nameof(TaxDate);
            public static readonly string DescricaoPagamento = nameof(DescricaoPagamento);
        }

        /// <summary>
        /// Every field is readonly, so none of these references can be replaced after construction.
        /// Computador (100), Usuario (Int32) and Entidade (Int32) have the same arguments as the
        /// first three columns of MVF5.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_Computador
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Computador, null, 100);

        readonly Obberel.DI.TableAdapterField m_Usuario
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Usuario, null, System.Data.DbType.Int32);

        readonly Obberel.DI.TableAdapterField m_Entidade
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Entidade, null, System.Data.DbType.Int32);

        /// <summary>
        /// ObjType is declared with DbType.Int32 here. MVF5 declares its ObjType with the plain
        /// integer 40, the same form it uses for its text-like columns, so values moved between the
        /// two tables may need conversion.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_ObjType
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ObjType, null, System.Data.DbType.Int32);

        readonly Obberel.DI.TableAdapterField m_DocEntry
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.DocEntry, null, System.Data.DbType.Int32);

        /// <summary>
        /// Serial is a separate Int32 column declared next to DocEntry. Nothing here combines the
        /// two into a key, since this class defines no index.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_Serial
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Serial, null, System.Data.DbType.Int32);

        /// <summary>
        /// Cardcode takes 100 and CardName takes 200, the plain-integer form used for the text-like
        /// columns throughout this class.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_Cardcode
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Cardcode, null, 100);

        readonly Obberel.DI.TableAdapterField m_CardName
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.CardName, null, 200);

        /// <summary>
        /// Pagador (6) and IndicadorNatureza (4) are short code columns. A value longer than the
        /// given integer may not fit the column as defined.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_Pagador
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Pagador, null, 6);

        readonly Obberel.DI.TableAdapterField m_IndicadorNatureza
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.IndicadorNatureza, null, 4);

        /// <summary>
        /// DtRetencao is one of four DateTime columns, together with DocDate, DocLanc and TaxDate.
        /// All of them use DbType.DateTime, with no size argument.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_DtRetencao
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.DtRetencao, null, System.Data.DbType.DateTime);

        /// <summary>
        /// The member is named BaseRet, but the column name comes from FieldsName.BaseIr. The same
        /// applies to m_TotalRet, whose column is TotalIr. Both are Decimal with 19 and 2.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_BaseRet
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseIr, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_TotalRet
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.TotalIr, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// CodigoReceita takes 20 and DescReceita takes 250. DescReceita is one of the two widest
        /// text-like columns in the class, after DescricaoPagamento at 254.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_CodigoReceita
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.CodigoReceita, null, 20);

        readonly Obberel.DI.TableAdapterField m_DescReceita
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.DescReceita, null, 250);

        /// <summary>
        /// IndNatRec and IndDec both take 4, the same size as IndicadorNatureza.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_IndNatRec
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.IndNatRec, null, 4);

        /// <summary>
        /// CNPJ, CPF and IdEstrangeiro are three separate columns, each declared with 200.
        /// EntidadeCnpj and InscrEstadual use the same size.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_CNPJ
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.CNPJ, null, 200);

        readonly Obberel.DI.TableAdapterField m_CPF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.CPF, null, 200);

        readonly Obberel.DI.TableAdapterField m_IdEstrangeiro
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.IdEstrangeiro, null, 200);

        readonly Obberel.DI.TableAdapterField m_IndDec
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.IndDec, null, 4);

        /// <summary>
        /// PrjCode takes 100, the same as Computador and Cardcode.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_PrjCode
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.PrjCode, null, 100);

        /// <summary>
        /// TipoRendimento takes 6, the same size as Pagador, SeriesStr and SubStr.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_TipoRendimento
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.TipoRendimento, null, 6);

        /// <summary>
        /// DocDate and DocLanc are two distinct DateTime columns declared next to each other. They
        /// are separate from TaxDate, which is declared near the end.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_DocDate
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.DocDate, null, System.Data.DbType.DateTime);

        readonly Obberel.DI.TableAdapterField m_DocLanc
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.DocLanc, null, System.Data.DbType.DateTime);

        /// <summary>
        /// SeriesStr and SubStr take 6. EspecieDoc and Model below take 10.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_SeriesStr
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.SeriesStr, null, 6);

        readonly Obberel.DI.TableAdapterField m_SubStr
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.SubStr, null, 6);

        readonly Obberel.DI.TableAdapterField m_EspecieDoc
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.EspecieDoc, null, 10);

        readonly Obberel.DI.TableAdapterField m_Model
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Model, null, 10);

        /// <summary>
        /// InscrEstadual takes 200. Estado and Pais are limited to 2 and 3, the narrowest columns
        /// in the class.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_InscrEstadual
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.InscrEstadual, null, 200);

        readonly Obberel.DI.TableAdapterField m_Estado
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Estado, null, 2);

        readonly Obberel.DI.TableAdapterField m_Pais
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.Pais, null, 3);

        /// <summary>
        /// TypeIRF takes 20 here but 100 in MVF5. A 30-character TypeIRF accepted by MVF5's
        /// definition would exceed this column's given size if copied across.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_TypeIRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.TypeIRF, null, 20);

        /// <summary>
        /// From here on, taxes are declared as triplets of base, rate and value. All of them, rates
        /// included, pass DbType.Decimal with 19 and 2, unlike MVF5's TaxRate, which passes 4.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_BasePISRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BasePISRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqPISRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqPISRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorPISRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorPISRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_BaseCOFINSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseCOFINSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqCOFINSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqCOFINSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorCOFINSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorCOFINSRF, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// In this field list the ISS triplet comes directly after COFINS, while FieldsName lists
        /// ISS last. Each member still uses the FieldsName constant with its own name.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_BaseISSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseISSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqISSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqISSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorISSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorISSRF, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// The CSLL, INSS and IRRF triplets follow the same Decimal 19 and 2 pattern as the
        /// triplets above.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_BaseCSLLRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseCSLLRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqCSLLRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqCSLLRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorCSLLRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorCSLLRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_BaseINSSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseINSSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqINSSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqINSSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorINSSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorINSSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_BaseIRRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseIRRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqIRRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqIRRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorIRRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorIRRF, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// FUNRURAL and CS are further triplets with identical arguments. Only the FieldsName
        /// constant differs from one field to the next.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_BaseFUNRURALRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseFUNRURALRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqFUNRURALRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqFUNRURALRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorFUNRURALRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorFUNRURALRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_BaseCSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseCSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqCSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqCSRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorCSRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorCSRF, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// ICMSDeson is the last tax triplet in declaration order.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_BaseICMSDesonRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.BaseICMSDesonRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_AliqICMSDesonRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.AliqICMSDesonRF, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_ValorICMSDesonRF
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.ValorICMSDesonRF, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// TotalDocumento and TotalRecebidoPago are document-level amounts, declared after the
        /// per-tax triplets with the same Decimal 19 and 2 arguments.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_TotalDocumento
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.TotalDocumento, null, System.Data.DbType.Decimal, 19, 2);

        readonly Obberel.DI.TableAdapterField m_TotalRecebidoPago
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.TotalRecebidoPago, null, System.Data.DbType.Decimal, 19, 2);

        /// <summary>
        /// EntidadeId (Int32) and EntidadeCnpj (200) are columns separate from Entidade, which is
        /// declared near the top with Int32 as well.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_EntidadeId
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.EntidadeId, null, System.Data.DbType.Int32);

        readonly Obberel.DI.TableAdapterField m_EntidadeCnpj
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.EntidadeCnpj, null, 200);

        /// <summary>
        /// TaxDate is the fourth DateTime column, declared apart from DocDate and DocLanc.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_TaxDate
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.TaxDate, null, System.Data.DbType.DateTime);

        /// <summary>
        /// DescricaoPagamento takes 254, the largest size given to any column in this class.
        /// </summary>
        readonly Obberel.DI.TableAdapterField m_DescricaoPagamento
            = new Obberel.DI.TableAdapterField(MovImpostosRetidos.FieldsName.DescricaoPagamento, null, 254);

        /// <summary>
        /// Passes the literal "MovImpostosRetidos" and false to the base constructor, as MVF5 does
        /// with its own name. No other setup happens, because every field is initialised at its
        /// declaration.
        /// </summary>
        public MovImpostosRetidos() : base("MovImpostosRetidos", false)
        {
        }
    }
}
