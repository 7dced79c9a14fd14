/*
 * Maps one database table, named by Definition.TableName, onto a TableAdapter subclass. Each
 * column is a private TableAdapterField built from a name in FieldsName, a label in
 * FieldsDescription, and either a DbType or a number. Each public property reads its field through
 * a typed getter and writes by assigning the field's Value. The class only stores values: no tax
 * base or tax amount is calculated here, and no length or range is checked.
 */
#region using

using System;
using System.Data;
using Obberel.DI;

#endregion

namespace GaldeZa.DI
{
    namespace PisCofins
    {
        namespace Settings
        {
            #region TABLE PisCofinsF550

            /// <summary>
            /// The row holds a total revenue amount plus two parallel groups for PIS and COFINS,
            /// each with a CST code, discount, calculation base, rate and tax value. It also has
            /// model, CFOP, account and note strings, a date-time, a Boolean flag, and the two
            /// integer id columns EntidadeId and PisCofinsSettingId.
            /// </summary>
            public class PisCofinsF550 : TableAdapter
            {
                #region Construtores

                /// <summary>
                /// Hands the table name from Definition and a fixed false to the TableAdapter
                /// constructor. The copy constructor chains here too, so every instance of this
                /// class goes through this call.
                /// </summary>
                public PisCofinsF550() : base(Definition.TableName, false) { }

                /// <summary>
                /// Chaining to the parameterless constructor first means every TableAdapterField
                /// member already exists before CopyBy transfers the source's values into them.
                /// </summary>
                public PisCofinsF550(PisCofinsF550 pisCofinsF550) : this()
                {
                    CopyBy(pisCofinsF550);
                }
                #endregion
                #region Definition

                /// <summary>
                /// Used only as a holder for the static table name. It has no instance state.
                /// </summary>
                public struct Definition
                {
                    public static readonly string TableName = "PisCofinsF550";
                }

                #endregion
                #region Printables

                /// <summary>
                /// Id is the only field in this class declared as primary key and auto-increment,
                /// with a declared default of 0 and size 11.
                /// </summary>
                private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);

                private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

                private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

                /// <summary>
                /// ValorTotalReceitaAuferida is stored on its own. Neither group of PIS or COFINS
                /// amounts below is derived from it in this class.
                /// </summary>
                private TableAdapterField _ValorTotalReceitaAuferida = new TableAdapterField(FieldsName.ValorTotalReceitaAuferida, FieldsDescription.ValorTotalReceitaAuferida, DbType.Decimal);

                /// <summary>
                /// The PIS fields (CST, discount, base, rate, value) are declared in the same order
                /// as the COFINS fields further down. Adding a column to one group usually means
                /// adding its twin to the other.
                /// </summary>
                private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 4);

                private TableAdapterField _ValorDescontoPIS = new TableAdapterField(FieldsName.ValorDescontoPIS, FieldsDescription.ValorDescontoPIS, DbType.Decimal);

                private TableAdapterField _BaseCalculoPIS = new TableAdapterField(FieldsName.BaseCalculoPIS, FieldsDescription.BaseCalculoPIS, DbType.Decimal);

                /// <summary>
                /// AliqPIS and ValorPIS are independent columns. Nothing here multiplies
                /// BaseCalculoPIS by the rate, so callers must keep ValorPIS consistent themselves.
                /// </summary>
                private TableAdapterField _AliqPIS = new TableAdapterField(FieldsName.AliqPIS, FieldsDescription.AliqPIS, DbType.Decimal);

                private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, DbType.Decimal);

                private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 4);

                private TableAdapterField _ValorDescontoCOFINS = new TableAdapterField(FieldsName.ValorDescontoCOFINS, FieldsDescription.ValorDescontoCOFINS, DbType.Decimal);

                private TableAdapterField _BaseCalculoCOFINS = new TableAdapterField(FieldsName.BaseCalculoCOFINS, FieldsDescription.BaseCalculoCOFINS, DbType.Decimal);

                /// <summary>
                /// As with PIS, AliqCOFINS, BaseCalculoCOFINS and ValorCOFINS are each stored as
                /// set, with no arithmetic linking them in this class.
                /// </summary>
                private TableAdapterField _AliqCOFINS = new TableAdapterField(FieldsName.AliqCOFINS, FieldsDescription.AliqCOFINS, DbType.Decimal);

                private TableAdapterField _ValorCOFINS = new TableAdapterField(FieldsName.ValorCOFINS, FieldsDescription.ValorCOFINS, DbType.Decimal);

                /// <summary>
                /// Fields built with a number in place of a DbType are exactly the ones exposed as
                /// string properties. Here that is 10 for Modelo and CFOP, 4 for the CST codes, 20
                /// for ContaContabil and 255 for InfCompl.
                /// </summary>
                private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);

                private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);

                /// <summary>
                /// ContaContabil is declared with 20 here, while PisCofinsF525 declares its column
                /// of the same name with 60.
                /// </summary>
                private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 20);

                private TableAdapterField _InfCompl = new TableAdapterField(FieldsName.InfCompl, FieldsDescription.InfCompl, 255);

                /// <summary>
                /// Declared as DbType.DateTime, so the time of day is part of the stored value.
                /// PisCofinsF525 declares its DocDate as the date-only DbType.Date instead.
                /// </summary>
                private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);

                /// <summary>
                /// Read back through GetBool because the field was declared as DbType.Boolean.
                /// </summary>
                private TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);
                #endregion
                #region Fields

                /// <summary>
                /// Every property below has the same shape. The getter converts the stored value
                /// with the Get method matching the column's type, and the setter assigns straight
                /// to Value with no validation, rounding or trimming in this class.
                /// </summary>
                public int Id
                {
                    get => _Id.GetInt32();

                    set => _Id.Value = value;
                }

                public int EntidadeId
                {
                    get => _EntidadeId.GetInt32();

                    set => _EntidadeId.Value = value;
                }

                public int PisCofinsSettingId
                {
                    get => _PisCofinsSettingId.GetInt32();

                    set => _PisCofinsSettingId.Value = value;
                }

                public decimal ValorTotalReceitaAuferida
                {
                    get => _ValorTotalReceitaAuferida.GetDecimal();

                    set => _ValorTotalReceitaAuferida.Value = value;
                }

                public string CSTPIS
                {
                    get => _CSTPIS.GetString();

                    set => _CSTPIS.Value = value;
                }

                public decimal ValorDescontoPIS
                {
                    get => _ValorDescontoPIS.GetDecimal();

                    set => _ValorDescontoPIS.Value = value;
                }

                public decimal BaseCalculoPIS
                {
                    get => _BaseCalculoPIS.GetDecimal();

                    set => _BaseCalculoPIS.Value = value;
                }

                /// <summary>
                /// Rates use the same decimal column type as the money amounts, so nothing in the
                /// type system separates a rate from an amount. Callers must respect whatever scale
                /// the rest of the program uses.
                /// </summary>
                public decimal AliqPIS
                {
                    get => _AliqPIS.GetDecimal();

                    set => _AliqPIS.Value = value;
                }

                public decimal ValorPIS
                {
                    get => _ValorPIS.GetDecimal();

                    set => _ValorPIS.Value = value;
                }

                public string CSTCOFINS
                {
                    get => _CSTCOFINS.GetString();

                    set => _CSTCOFINS.Value = value;
                }

                public decimal ValorDescontoCOFINS
                {
                    get => _ValorDescontoCOFINS.GetDecimal();

                    set => _ValorDescontoCOFINS.Value = value;
                }

                public decimal BaseCalculoCOFINS
                {
                    get => _BaseCalculoCOFINS.GetDecimal();

                    set => _BaseCalculoCOFINS.Value = value;
                }

                public decimal AliqCOFINS
                {
                    get => _AliqCOFINS.GetDecimal();

                    set => _AliqCOFINS.Value = value;
                }

                public decimal ValorCOFINS
                {
                    get => _ValorCOFINS.GetDecimal();

                    set => _ValorCOFINS.Value = value;
                }

                /// <summary>
                /// Modelo, CFOP, ContaContabil and InfCompl are stored as given, with no check
                /// against the declared numbers.
                /// </summary>
                public string Modelo
                {
                    get => _Modelo.GetString();

                    set => _Modelo.Value = value;
                }

                public string CFOP
                {
                    get => _CFOP.GetString();

                    set => _CFOP.Value = value;
                }

                public string ContaContabil
                {
                    get => _ContaContabil.GetString();

                    set => _ContaContabil.Value = value;
                }

                public string InfCompl
                {
                    get => _InfCompl.GetString();

                    set => _InfCompl.Value = value;
                }

                public DateTime DocDate
                {
                    get => _DocDate.GetDateTime();

                    set => _DocDate.Value = value;
                }

                public bool GeradoAutomatico
                {
                    get => _GeradoAutomatico.GetBool();

                    set => _GeradoAutomatico.Value = value;
                }
                #endregion
                #region FieldsName

                /// <summary>
                /// These strings are passed as the first argument of each TableAdapterField and
                /// match their property names exactly. Editing one changes what the field is called
                /// without renaming the property.
                /// </summary>
                public struct FieldsName
                {
                    public static readonly string Id = "Id";
                    public static readonly string EntidadeId = "EntidadeId";
                    public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
                    public static readonly string ValorTotalReceitaAuferida = "ValorTotalReceitaAuferida";
                    public static readonly string CSTPIS = "CSTPIS";
                    public static readonly string ValorDescontoPIS = "ValorDescontoPIS";
                    public static readonly string BaseCalculoPIS = "BaseCalculoPIS";
                    public static readonly string AliqPIS = "AliqPIS";
                    public static readonly string ValorPIS = "ValorPIS";
                    public static readonly string CSTCOFINS = "CSTCOFINS";
                    public static readonly string ValorDescontoCOFINS = "ValorDescontoCOFINS";
                    public static readonly string BaseCalculoCOFINS = "BaseCalculoCOFINS";
                    public static readonly string AliqCOFINS = "AliqCOFINS";
                    public static readonly string ValorCOFINS = "ValorCOFINS";
                    public static readonly string Modelo = "Modelo";
                    public static readonly string CFOP = "CFOP";
                    public static readonly string ContaContabil = "ContaContabil";
                    public static readonly string InfCompl = "InfCompl";
                    public static readonly string DocDate = "DocDate";
                    public static readonly string GeradoAutomatico = "GeradoAutomatico";
                }
                #endregion
                #region FieldsDescription

                /// <summary>
                /// These strings are passed as the second argument of each TableAdapterField.
                /// Unlike the PisCofinsF525 labels, EntidadeId and PisCofinsSettingId here get
                /// spaced forms, and GeradoAutomatico carries an accent.
                /// </summary>
                public struct FieldsDescription
                {
                    public static readonly string Id = "Nº";
                    public static readonly string EntidadeId = "Entidade Id";
                    public static readonly string PisCofinsSettingId = "PisCofinsSetting Id";
                    public static readonly string ValorTotalReceitaAuferida = "Valor Total Receita Auferida";
                    public static readonly string CSTPIS = "CST PIS";
                    public static readonly string ValorDescontoPIS = "Valor Desconto PIS";
                    public static readonly string BaseCalculoPIS = "Base Calculo PIS";
                    public static readonly string AliqPIS = "Aliq. PIS";
                    public static readonly string ValorPIS = "Valor PIS";
                    public static readonly string CSTCOFINS = "CST COFINS";
                    public static readonly string ValorDescontoCOFINS = "Valor Desconto COFINS";
                    public static readonly string BaseCalculoCOFINS = "Base Calculo COFINS";
                    public static readonly string AliqCOFINS = "Aliq. COFINS";
                    public static readonly string ValorCOFINS = "Valor COFINS";
                    public static readonly string Modelo = "Modelo";
                    public static readonly string CFOP = "CFOP";
                    public static readonly string ContaContabil = "Conta Contábil";
                    public static readonly string InfCompl = "Inf.Compl.";
                    public static readonly string DocDate = "Data Documento";
                    public static readonly string GeradoAutomatico = "Gerado Automático";
                }
                #endregion
            }
            #endregion
        }
    }
}
