/*
 * Maps one database table, named by Definition.TableName, onto a TableAdapter subclass. Each
 * column is a private TableAdapterField built from a name in FieldsName, a label in
 * FieldsDescription, and either a DbType or a number. Each public property reads its field through
 * a typed getter and writes by assigning the field's Value. The class only holds values: no amount
 * is computed, compared or rounded here, and no length or range is checked.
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
            #region TABLE PisCofinsF525

            /// <summary>
            /// The row has two integer id columns (EntidadeId and PisCofinsSettingId), two decimal
            /// amounts, and string columns for origin, CPF/CNPJ, document, item, separate PIS and
            /// COFINS CST codes, a complementary note and an account. It also has a Boolean flag
            /// and a date.
            /// </summary>
            public class PisCofinsF525 : TableAdapter
            {
                #region Construtores

                /// <summary>
                /// Hands the table name from Definition and a fixed false to the TableAdapter
                /// constructor. The copy constructor also chains here, so every instance of this
                /// class starts through this call.
                /// </summary>
                public PisCofinsF525() : base(Definition.TableName, false) { }

                /// <summary>
                /// Chaining to the parameterless constructor first means every TableAdapterField
                /// member already exists before CopyBy transfers the source's values into them.
                /// </summary>
                public PisCofinsF525(PisCofinsF525 pisCofinsF525) : this()
                {
                    CopyBy(pisCofinsF525);
                }
                #endregion
                #region Definition

                /// <summary>
                /// Used only as a holder for the static table name. It has no instance state.
                /// </summary>
                public struct Definition
                {
                    public static readonly string TableName = "PisCofinsF525";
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
                /// TotalReceitaRecebida and ReceitasDetalhadas are independent decimal columns.
                /// Nothing in this class derives one from the other or keeps them consistent.
                /// </summary>
                private TableAdapterField _TotalReceitaRecebida = new TableAdapterField(FieldsName.TotalReceitaRecebida, FieldsDescription.TotalReceitaRecebida, DbType.Decimal);

                /// <summary>
                /// Fields built with a number in place of a DbType, like this 4, are exactly the
                /// ones exposed as string properties. Here the numbers run from 4 for the origin
                /// and CST columns to 255 for InfCompl.
                /// </summary>
                private TableAdapterField _OrigemReceitaRecebida = new TableAdapterField(FieldsName.OrigemReceitaRecebida, FieldsDescription.OrigemReceitaRecebida, 4);

                private TableAdapterField _CPFCNPJParticipante = new TableAdapterField(FieldsName.CPFCNPJParticipante, FieldsDescription.CPFCNPJParticipante, 25);

                private TableAdapterField _Documento = new TableAdapterField(FieldsName.Documento, FieldsDescription.Documento, 60);

                private TableAdapterField _Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 60);

                private TableAdapterField _ReceitasDetalhadas = new TableAdapterField(FieldsName.ReceitasDetalhadas, FieldsDescription.ReceitasDetalhadas, DbType.Decimal);

                private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 4);

                private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 4);

                private TableAdapterField _InfCompl = new TableAdapterField(FieldsName.InfCompl, FieldsDescription.InfCompl, 255);

                /// <summary>
                /// ContaContabil is declared with 60 here, while PisCofinsF550 declares its column
                /// of the same name with 20.
                /// </summary>
                private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 60);

                private TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

                /// <summary>
                /// DbType.Date is a date-only type, whereas PisCofinsF550 declares its DocDate as
                /// DbType.DateTime. Both classes still expose the value as a DateTime property.
                /// </summary>
                private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.Date);
                #endregion
                #region Fields

                /// <summary>
                /// Every property below has the same shape. The getter converts the stored value
                /// with the Get method matching the column's type, and the setter assigns straight
                /// to Value, so any validation has to happen in callers.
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

                public decimal TotalReceitaRecebida
                {
                    get => _TotalReceitaRecebida.GetDecimal();

                    set => _TotalReceitaRecebida.Value = value;
                }

                /// <summary>
                /// The setter stores the string as given, with no trimming and no comparison
                /// against the field's declared number.
                /// </summary>
                public string OrigemReceitaRecebida
                {
                    get => _OrigemReceitaRecebida.GetString();

                    set => _OrigemReceitaRecebida.Value = value;
                }

                public string CPFCNPJParticipante
                {
                    get => _CPFCNPJParticipante.GetString();

                    set => _CPFCNPJParticipante.Value = value;
                }

                public string Documento
                {
                    get => _Documento.GetString();

                    set => _Documento.Value = value;
                }

                public string Item
                {
                    get => _Item.GetString();

                    set => _Item.Value = value;
                }

                public decimal ReceitasDetalhadas
                {
                    get => _ReceitasDetalhadas.GetDecimal();

                    set => _ReceitasDetalhadas.Value = value;
                }

                public string CSTPIS
                {
                    get => _CSTPIS.GetString();

                    set => _CSTPIS.Value = value;
                }

                public string CSTCOFINS
                {
                    get => _CSTCOFINS.GetString();

                    set => _CSTCOFINS.Value = value;
                }

                public string InfCompl
                {
                    get => _InfCompl.GetString();

                    set => _InfCompl.Value = value;
                }

                public string ContaContabil
                {
                    get => _ContaContabil.GetString();

                    set => _ContaContabil.Value = value;
                }

                /// <summary>
                /// Read back through GetBool because the field was declared as DbType.Boolean.
                /// </summary>
                public bool GeradoAutomatico
                {
                    get => _GeradoAutomatico.GetBool();

                    set => _GeradoAutomatico.Value = value;
                }

                public DateTime DocDate
                {
                    get => _DocDate.GetDateTime();

                    set => _DocDate.Value = value;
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
                    public static readonly string TotalReceitaRecebida = "TotalReceitaRecebida";
                    public static readonly string OrigemReceitaRecebida = "OrigemReceitaRecebida";
                    public static readonly string CPFCNPJParticipante = "CPFCNPJParticipante";
                    public static readonly string Documento = "Documento";
                    public static readonly string Item = "Item";
                    public static readonly string ReceitasDetalhadas = "ReceitasDetalhadas";
                    public static readonly string CSTPIS = "CSTPIS";
                    public static readonly string CSTCOFINS = "CSTCOFINS";
                    public static readonly string InfCompl = "InfCompl";
                    public static readonly string ContaContabil = "ContaContabil";
                    public static readonly string GeradoAutomatico = "GeradoAutomatico";
                    public static readonly string DocDate = "DocDate";
                }
                #endregion
                #region FieldsDescription

                /// <summary>
                /// These strings are passed as the second argument of each TableAdapterField. Id is
                /// labelled "Nº", while EntidadeId and PisCofinsSettingId reuse their names
                /// unchanged.
                /// </summary>
                public struct FieldsDescription
                {
                    public static readonly string Id = "Nº";
                    public static readonly string EntidadeId = "EntidadeId";
                    public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
                    public static readonly string TotalReceitaRecebida = "Total Receita Recebida";
                    public static readonly string OrigemReceitaRecebida = "Origem Receita Recebida";
                    public static readonly string CPFCNPJParticipante = "CPF/CNPJ Participante";
                    public static readonly string Documento = "Documento";
                    public static readonly string Item = "Item";
                    public static readonly string ReceitasDetalhadas = "Receitas Detalhadas";
                    public static readonly string CSTPIS = "CST PIS";
                    public static readonly string CSTCOFINS = "CST COFINS";
                    public static readonly string InfCompl = "Inf.Compl.";
                    public static readonly string ContaContabil = "Conta Contábil";
                    public static readonly string GeradoAutomatico = "Gerado Automatico";
                    public static readonly string DocDate = "Data Documento";
                }
                #endregion
            }
            #endregion
        }
    }
}
