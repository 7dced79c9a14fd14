/*
 * Maps one master row of the Arquivo_4_3_1_MestreMercadoriasServicosPJ table through a
 * TableAdapter base: one TableAdapterField per column, each exposed as a typed property that reads
 * and writes that field's Value. It also keeps an in-memory list of
 * Arquivo_4_3_2_ItensMercadoriasServicosPJ lines that follow the master. PreencherLinhas loads
 * these lines by this row's Id. Handlers hooked in the constructor push the Id into every line and
 * save the lines after the master is added or updated, and remove them after the master is
 * removed. Those handlers act only on the list as it stands, so the lines must be loaded or added
 * before the master is saved or removed.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.DI.IN43.Dominio.ArquivosDigitais.Registros;
using GaldeZa.Tipos;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// The column names, labels and table name come from the nested Definition, FieldsName and
    /// FieldsDescription structs. The field initializers below read them, so a column is renamed by
    /// changing its FieldsName string, not the field.
    /// </summary>
    public class Arquivo_4_3_1_MestreMercadoriasServicosPJ : TableAdapter
    {
        #region Variáveis Locais de Classe;

        /// <summary>
        /// Id is the only field built with the seven-argument overload (DbType.Int32, 11, 0, true,
        /// true). Its value is what the save handler copies into each line's
        /// Arquivo_4_3_1_MestreMercadoriasServicosPJId and what PreencherLinhas searches by.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Fields built with a plain integer third argument, as this one with 1, are the ones whose
        /// properties are strings. For example SerieSubserie passes 5, CodParticipante 14 and
        /// Observacao 45.
        /// </summary>
        private TableAdapterField _IndicadorMovimento = new TableAdapterField(FieldsName.IndicadorMovimento, FieldsDescription.IndicadorMovimento, 1);
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);

        /// <summary>
        /// From here on, the number, dates and money fields pass a DbType instead of a plain
        /// integer. Their properties read them back with GetInt32, GetDateTime or GetDecimal to
        /// match.
        /// </summary>
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        private TableAdapterField _CodParticipante = new TableAdapterField(FieldsName.CodParticipante, FieldsDescription.CodParticipante, 14);
        private TableAdapterField _DataSaidaEntrada = new TableAdapterField(FieldsName.DataSaidaEntrada, FieldsDescription.DataSaidaEntrada, DbType.DateTime);
        /// <summary>
        /// ValorMercadoriasTotal, ValorDescontoTotal and ValorICMSSTTotal use the overload with
        /// only DbType.Decimal. ValorFrete, ValorSeguro, ValorOutrasDespesas, ValorTotalIPI and
        /// ValorTotalNotaFiscal add 17 and 2.
        /// </summary>
        private TableAdapterField _ValorMercadoriasTotal = new TableAdapterField(FieldsName.ValorMercadoriasTotal, FieldsDescription.ValorMercadoriasTotal, DbType.Decimal);
        private TableAdapterField _ValorDescontoTotal = new TableAdapterField(FieldsName.ValorDescontoTotal, FieldsDescription.ValorDescontoTotal, DbType.Decimal);
        private TableAdapterField _ValorFrete = new TableAdapterField(FieldsName.ValorFrete, FieldsDescription.ValorFrete, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorSeguro = new TableAdapterField(FieldsName.ValorSeguro, FieldsDescription.ValorSeguro, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorOutrasDespesas = new TableAdapterField(FieldsName.ValorOutrasDespesas, FieldsDescription.ValorOutrasDespesas, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorTotalIPI = new TableAdapterField(FieldsName.ValorTotalIPI, FieldsDescription.ValorTotalIPI, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorICMSSTTotal = new TableAdapterField(FieldsName.ValorICMSSTTotal, FieldsDescription.ValorICMSSTTotal, DbType.Decimal);
        private TableAdapterField _ValorTotalNotaFiscal = new TableAdapterField(FieldsName.ValorTotalNotaFiscal, FieldsDescription.ValorTotalNotaFiscal, DbType.Decimal, 17, 2);
        private TableAdapterField _IESubstitutoTributario = new TableAdapterField(FieldsName.IESubstitutoTributario, FieldsDescription.IESubstitutoTributario, 14);
        private TableAdapterField _ViaTransporte = new TableAdapterField(FieldsName.ViaTransporte, FieldsDescription.ViaTransporte, 15);
        private TableAdapterField _CodTransportador = new TableAdapterField(FieldsName.CodTransportador, FieldsDescription.CodTransportador, 14);
        /// <summary>
        /// QuantidadeVolumes is a Decimal field declared with 17 and 0, while PesoBruto and
        /// PesoLiquido below pass 17 and 3.
        /// </summary>
        private TableAdapterField _QuantidadeVolumes = new TableAdapterField(FieldsName.QuantidadeVolumes, FieldsDescription.QuantidadeVolumes, DbType.Decimal, 17, 0);
        private TableAdapterField _EspecieVolume = new TableAdapterField(FieldsName.EspecieVolume, FieldsDescription.EspecieVolume, 10);
        private TableAdapterField _PesoBruto = new TableAdapterField(FieldsName.PesoBruto, FieldsDescription.PesoBruto, DbType.Decimal, 17, 3);
        private TableAdapterField _PesoLiquido = new TableAdapterField(FieldsName.PesoLiquido, FieldsDescription.PesoLiquido, DbType.Decimal, 17, 3);
        private TableAdapterField _FreteModalidade = new TableAdapterField(FieldsName.FreteModalidade, FieldsDescription.FreteModalidade, 3);
        private TableAdapterField _IdentificacaoVeiculo = new TableAdapterField(FieldsName.IdentificacaoVeiculo, FieldsDescription.IdentificacaoVeiculo, 15);
        private TableAdapterField _IndicadorSituacaoCancelamentoDocumento = new TableAdapterField(FieldsName.IndicadorSituacaoCancelamentoDocumento, FieldsDescription.IndicadorSituacaoCancelamentoDocumento, 1);
        private TableAdapterField _TipoFatura = new TableAdapterField(FieldsName.TipoFatura, FieldsDescription.TipoFatura, 1);
        private TableAdapterField _Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 45);
        private TableAdapterField _ADE = new TableAdapterField(FieldsName.ADE, FieldsDescription.ADE, 50);
        /// <summary>
        /// The fields ending in DocReferenciado mirror ModeloDocumento, SerieSubserie,
        /// NumeroDocumento, DataEmissaoDocumento and CodParticipante. They use the same arguments
        /// (2, 5, Int32, DateTime, 14), so the two groups can be filled the same way.
        /// </summary>
        private TableAdapterField _ModeloDocReferenciado = new TableAdapterField(FieldsName.ModeloDocReferenciado, FieldsDescription.ModeloDocReferenciado, 2);
        private TableAdapterField _SerieSubserieDocReferenciado = new TableAdapterField(FieldsName.SerieSubserieDocReferenciado, FieldsDescription.SerieSubserieDocReferenciado, 5);
        private TableAdapterField _NumeroDocReferenciado = new TableAdapterField(FieldsName.NumeroDocReferenciado, FieldsDescription.NumeroDocReferenciado, DbType.Int32);
        private TableAdapterField _DataEmissaoDocReferenciado = new TableAdapterField(FieldsName.DataEmissaoDocReferenciado, FieldsDescription.DataEmissaoDocReferenciado, DbType.DateTime);
        private TableAdapterField _CodParticipanteDocReferenciado = new TableAdapterField(FieldsName.CodParticipanteDocReferenciado, FieldsDescription.CodParticipanteDocReferenciado, 14);

        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Item lines that belong to this master. The list starts empty, so saving or removing a
        /// master whose lines were never loaded or added touches no lines. PreencherLinhas replaces
        /// it with a new list. It must not be set to null, because both event handlers call ForEach
        /// on it.
        /// </summary>
        public List<Arquivo_4_3_2_ItensMercadoriasServicosPJ> Arquivos_4_3_2_ItensMercadoriasServicosPJs { get; set; } = new List<Arquivo_4_3_2_ItensMercadoriasServicosPJ>();

        #endregion


        #region Campos Virtuais;

        #endregion;


        #region Definições;

        /// <summary>
        /// Holds the table name handed to the TableAdapter base in the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_3_1_MestreMercadoriasServicosPJ";
        }

        /// <summary>
        /// Column names used to build each TableAdapterField. Each string equals its member name,
        /// for example ValorFrete is "ValorFrete".
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string IndicadorMovimento = "IndicadorMovimento";
            public static readonly string ModeloDocumento = "ModeloDocumento";
            public static readonly string SerieSubserie = "SerieSubserie";

            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string CodParticipante = "CodParticipante";
            public static readonly string DataSaidaEntrada = "DataSaidaEntrada";
            public static readonly string ValorMercadoriasTotal = "ValorMercadoriasTotal";
            public static readonly string ValorDescontoTotal = "ValorDescontoTotal";
            public static readonly string ValorFrete = "ValorFrete";
            public static readonly string ValorSeguro = "ValorSeguro";
            public static readonly string ValorOutrasDespesas = "ValorOutrasDespesas";
            public static readonly string ValorTotalIPI = "ValorTotalIPI";
            public static readonly string ValorICMSSTTotal = "ValorICMSSTTotal";
            public static readonly string ValorTotalNotaFiscal = "ValorTotalNotaFiscal";
            public static readonly string IESubstitutoTributario = "IESubstitutoTributario";
            public static readonly string ViaTransporte = "ViaTransporte";
            public static readonly string CodTransportador = "CodTransportador";
            public static readonly string QuantidadeVolumes = "QuantidadeVolumes";
            public static readonly string EspecieVolume = "EspecieVolume";
            public static readonly string PesoBruto = "PesoBruto";
            public static readonly string PesoLiquido = "PesoLiquido";
            public static readonly string FreteModalidade = "FreteModalidade";
            public static readonly string IdentificacaoVeiculo = "IdentificacaoVeiculo";
            public static readonly string IndicadorSituacaoCancelamentoDocumento = "IndicadorSituacaoCancelamentoDocumento";
            public static readonly string TipoFatura = "TipoFatura";
            public static readonly string Observacao = "Observacao";
            public static readonly string ADE = "ADE";
            public static readonly string ModeloDocReferenciado = "ModeloDocReferenciado";
            public static readonly string SerieSubserieDocReferenciado = "SerieSubserieDocReferenciado";
            public static readonly string NumeroDocReferenciado = "NumeroDocReferenciado";
            public static readonly string DataEmissaoDocReferenciado = "DataEmissaoDocReferenciado";
            public static readonly string CodParticipanteDocReferenciado = "CodParticipanteDocReferenciado";

            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Display labels paired with each column name in the field initializers. Unlike
        /// FieldsName, they are free text and may differ from the member name, as DocEntry maps to
        /// "N° Interno".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string IndicadorMovimento = "Indicador Movimento";
            public static readonly string ModeloDocumento = "Modelo";
            public static readonly string SerieSubserie = "Série";

            public static readonly string NumeroDocumento = "N° Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão";
            public static readonly string CodParticipante = "Código Participante";
            public static readonly string DataSaidaEntrada = "Data efetiva saída/entrada.";
            public static readonly string ValorMercadoriasTotal = "Valor Total Mercadorias";
            public static readonly string ValorDescontoTotal = "Valor Total Desconto";
            public static readonly string ValorFrete = "Valor Frete";
            public static readonly string ValorSeguro = "Valor Seguro";
            public static readonly string ValorOutrasDespesas = "Valor Outras Despesas";
            public static readonly string ValorTotalIPI = "Valor Total IPI";
            public static readonly string ValorICMSSTTotal = "Valor Total ICMSST";
            public static readonly string ValorTotalNotaFiscal = "Valor Total Nota Fiscal";
            public static readonly string IESubstitutoTributario = "IE Substituto Tributário";
            public static readonly string ViaTransporte = "Via Transporte";
            public static readonly string CodTransportador = "Código Transportador";
            public static readonly string QuantidadeVolumes = "Quantidade Volumes";
            public static readonly string EspecieVolume = "Especie Volume";
            public static readonly string PesoBruto = "Peso Bruto";
            public static readonly string PesoLiquido = "Peso Liquido";
            public static readonly string FreteModalidade = "Modalidade Frete";
            public static readonly string IdentificacaoVeiculo = "Identificacao do Veículo";
            public static readonly string IndicadorSituacaoCancelamentoDocumento = "Indicador Situacão Cancelamento";
            public static readonly string TipoFatura = "Tipo Fatura";
            public static readonly string Observacao = "Observacão";
            public static readonly string ADE = "ADE";
            public static readonly string ModeloDocReferenciado = "Modelo Doc Referenciado";
            public static readonly string SerieSubserieDocReferenciado = "Série Doc Referenciado";
            public static readonly string NumeroDocReferenciado = "Numero Doc Referenciado";
            public static readonly string DataEmissaoDocReferenciado = "Data Emissão Doc Referenciado";
            public static readonly string CodParticipanteDocReferenciado = "Código Participante Doc Referenciado";

            public static readonly string ObjType = "Tipo Objeto";
        }

        #endregion;


        #region Construtores;

        /// <summary>
        /// Every instance, including those made by the copy constructor, passes the table name and
        /// false to the base. It then wires the three handlers, so line handling is active as soon
        /// as the object exists.
        /// </summary>
        public Arquivo_4_3_1_MestreMercadoriasServicosPJ()
                : base(Definition.TableName, false)
        {
            // Add and Update share one handler, so the lines are written again on every save of
            // the master, not only the first one.
            base.OnAfterAdd += Arquivo_4_3_1_MestreMercadoriasServicosPJ_OnAfterSave;
            base.OnAfterUpdate += Arquivo_4_3_1_MestreMercadoriasServicosPJ_OnAfterSave;
            // Removal cascades only through the in-memory list. A master removed without
            // PreencherLinhas, or without lines added, removes no lines.
            base.OnAfterRemove += Arquivo_4_3_1_MestreMercadoriasServicosPJ_OnAfterRemove;
        }

        /// <summary>
        /// Runs after the master row is added or updated. It links each line to the master, saves
        /// the lines in one SaveLines call, then resets their state. With an empty list the loops
        /// do nothing and SaveLines receives the empty list.
        /// </summary>
        private void Arquivo_4_3_1_MestreMercadoriasServicosPJ_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // The foreign key must be set before SaveLines. Otherwise the lines would be written
            // with whatever Arquivo_4_3_1_MestreMercadoriasServicosPJId they already held, which
            // for new lines is the field's unset value. Id is read after the add, so the value
            // copied is the one the master holds at that moment.
            Arquivos_4_3_2_ItensMercadoriasServicosPJs.ForEach(c =>
            {
                c.Arquivo_4_3_1_MestreMercadoriasServicosPJId = Id;
            });
            SaveLines(Arquivos_4_3_2_ItensMercadoriasServicosPJs);

            // After saving, each line's StateRecord becomes eState.stUndefined. The state a line
            // had for this save is therefore not the one it carries into the next save of the
            // master.
            Arquivos_4_3_2_ItensMercadoriasServicosPJs.ForEach(c =>
            {
                c.StateRecord = eState.stUndefined;
            });
        }

        /// <summary>
        /// Runs after the master row is removed and calls Remove on every line in the list, one at
        /// a time, in list order. The list itself is not cleared, so the objects stay in it after
        /// removal.
        /// </summary>
        private void Arquivo_4_3_1_MestreMercadoriasServicosPJ_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            Arquivos_4_3_2_ItensMercadoriasServicosPJs.ForEach(c =>
            {
                // Each line removes itself through its own Remove, so any handlers that line type
                // registers on removal also run here.
                c.Remove();
            });
        }

        /// <summary>
        /// Copy constructor. this() runs first, so the table name and the three event handlers are
        /// set up before CopyBy fills the fields from the source. The line list comes from the
        /// field initializer as a new empty list before CopyBy runs.
        /// </summary>
        public Arquivo_4_3_1_MestreMercadoriasServicosPJ(Arquivo_4_3_1_MestreMercadoriasServicosPJ arquivo_4_3_1_MestreMercadoriasServicosPJ)
                : this()
        {
            CopyBy(arquivo_4_3_1_MestreMercadoriasServicosPJ);
        }

        #endregion;


        #region Métodos;

        /// <summary>
        /// Loads the lines of this master from the database. It should be called after Id holds the
        /// saved master's value, because that Id is the search value.
        /// </summary>
        public void PreencherLinhas()
        {
            // GetAll receives this master's Id together with the child's column name
            // Arquivo_4_3_2_ItensMercadoriasServicosPJId. ToList then builds a new list that
            // replaces the old one outright, so lines added to the previous list and not yet saved
            // are dropped from this object.
            Arquivos_4_3_2_ItensMercadoriasServicosPJs = DBGaldeZa.GetAll<Arquivo_4_3_2_ItensMercadoriasServicosPJ>(Id, Arquivo_4_3_2_ItensMercadoriasServicosPJ.FieldsName.Arquivo_4_3_1_MestreMercadoriasServicosPJId).ToList();
        }

        #endregion;

        #region Propriedades da Tabela;

        /// <summary>
        /// Reads the Id field through GetInt32. The save handler copies this value into every line,
        /// so it must hold the master's key before the lines are saved.
        /// </summary>
        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set { _Id.Value = value; }
        }

        public int IN86ApuracaoId
        {
            get
            {
                return _IN86ApuracaoId.GetInt32();
            }
            set { _IN86ApuracaoId.Value = value; }
        }

        /// <summary>
        /// DocEntry is exposed as decimal and read with GetDecimal. Its setter stores whatever
        /// decimal is assigned into the field declared with DbType.Int32.
        /// </summary>
        public decimal DocEntry
        {
            get
            {
                return _DocEntry.GetDecimal();
            }
            set { _DocEntry.Value = value; }
        }

        public string IndicadorMovimento
        {
            get
            {
                return _IndicadorMovimento.GetString();
            }
            set { _IndicadorMovimento.Value = value; }
        }

        public string ModeloDocumento
        {
            get
            {
                return _ModeloDocumento.GetString();
            }
            set { _ModeloDocumento.Value = value; }
        }

        public string SerieSubserie
        {
            get
            {
                return _SerieSubserie.GetString();
            }
            set { _SerieSubserie.Value = value; }
        }

        /// <summary>
        /// NumeroDocumento is an int backed by an Int32 field, and NumeroDocReferenciado below
        /// follows the same pattern.
        /// </summary>
        public int NumeroDocumento
        {
            get
            {
                return _NumeroDocumento.GetInt32();
            }
            set { _NumeroDocumento.Value = value; }
        }

        /// <summary>
        /// The date properties return GetDateTime from their DateTime fields. DataEmissaoDocumento
        /// and DataSaidaEntrada are typed as non-nullable DateTime.
        /// </summary>
        public DateTime DataEmissaoDocumento
        {
            get
            {
                return _DataEmissaoDocumento.GetDateTime();
            }
            set { _DataEmissaoDocumento.Value = value; }
        }

        public string CodParticipante
        {
            get
            {
                return _CodParticipante.GetString();
            }
            set { _CodParticipante.Value = value; }
        }

        public DateTime DataSaidaEntrada
        {
            get
            {
                return _DataSaidaEntrada.GetDateTime();
            }
            set { _DataSaidaEntrada.Value = value; }
        }

        /// <summary>
        /// The money properties from here to ValorTotalNotaFiscal all read their fields with
        /// GetDecimal and write the assigned decimal straight into Value. No rounding to the 2
        /// decimals some fields declare is done in these accessors.
        /// </summary>
        public decimal ValorMercadoriasTotal
        {
            get
            {
                return _ValorMercadoriasTotal.GetDecimal();
            }
            set { _ValorMercadoriasTotal.Value = value; }
        }

        public decimal ValorDescontoTotal
        {
            get
            {
                return _ValorDescontoTotal.GetDecimal();
            }
            set { _ValorDescontoTotal.Value = value; }
        }

        public decimal ValorFrete
        {
            get
            {
                return _ValorFrete.GetDecimal();
            }
            set { _ValorFrete.Value = value; }
        }

        public decimal ValorSeguro
        {
            get
            {
                return _ValorSeguro.GetDecimal();
            }
            set { _ValorSeguro.Value = value; }
        }

        public decimal ValorOutrasDespesas
        {
            get
            {
                return _ValorOutrasDespesas.GetDecimal();
            }
            set { _ValorOutrasDespesas.Value = value; }
        }

        public decimal ValorTotalIPI
        {
            get
            {
                return _ValorTotalIPI.GetDecimal();
            }
            set { _ValorTotalIPI.Value = value; }
        }

        public decimal ValorICMSSTTotal
        {
            get
            {
                return _ValorICMSSTTotal.GetDecimal();
            }
            set { _ValorICMSSTTotal.Value = value; }
        }

        public decimal ValorTotalNotaFiscal
        {
            get
            {
                return _ValorTotalNotaFiscal.GetDecimal();
            }
            set { _ValorTotalNotaFiscal.Value = value; }
        }

        public string IESubstitutoTributario
        {
            get
            {
                return _IESubstitutoTributario.GetString();
            }
            set { _IESubstitutoTributario.Value = value; }
        }

        public string ViaTransporte
        {
            get
            {
                return _ViaTransporte.GetString();
            }
            set { _ViaTransporte.Value = value; }
        }

        public string CodTransportador
        {
            get
            {
                return _CodTransportador.GetString();
            }
            set { _CodTransportador.Value = value; }
        }

        /// <summary>
        /// QuantidadeVolumes is a decimal here, although its field is declared with 0 decimals.
        /// </summary>
        public decimal QuantidadeVolumes
        {
            get
            {
                return _QuantidadeVolumes.GetDecimal();
            }
            set { _QuantidadeVolumes.Value = value; }
        }

        public string EspecieVolume
        {
            get
            {
                return _EspecieVolume.GetString();
            }
            set { _EspecieVolume.Value = value; }
        }

        /// <summary>
        /// PesoBruto and PesoLiquido pass their decimals through unchanged, and their fields
        /// declare 3 decimals.
        /// </summary>
        public decimal PesoBruto
        {
            get
            {
                return _PesoBruto.GetDecimal();
            }
            set { _PesoBruto.Value = value; }
        }

        public decimal PesoLiquido
        {
            get
            {
                return _PesoLiquido.GetDecimal();
            }
            set { _PesoLiquido.Value = value; }
        }

        public string FreteModalidade
        {
            get
            {
                return _FreteModalidade.GetString();
            }
            set { _FreteModalidade.Value = value; }
        }

        public string IdentificacaoVeiculo
        {
            get
            {
                return _IdentificacaoVeiculo.GetString();
            }
            set { _IdentificacaoVeiculo.Value = value; }
        }

        /// <summary>
        /// A string of the one-character field set above. The property itself does no length or
        /// value check, so any string can be assigned.
        /// </summary>
        public string IndicadorSituacaoCancelamentoDocumento
        {
            get
            {
                return _IndicadorSituacaoCancelamentoDocumento.GetString();
            }
            set { _IndicadorSituacaoCancelamentoDocumento.Value = value; }
        }

        public string TipoFatura
        {
            get
            {
                return _TipoFatura.GetString();
            }
            set { _TipoFatura.Value = value; }
        }

        public string Observacao
        {
            get
            {
                return _Observacao.GetString();
            }
            set { _Observacao.Value = value; }
        }

        public string ADE
        {
            get
            {
                return _ADE.GetString();
            }
            set { _ADE.Value = value; }
        }

        public string ModeloDocReferenciado
        {
            get
            {
                return _ModeloDocReferenciado.GetString();
            }
            set { _ModeloDocReferenciado.Value = value; }
        }

        public string SerieSubserieDocReferenciado
        {
            get
            {
                return _SerieSubserieDocReferenciado.GetString();
            }
            set { _SerieSubserieDocReferenciado.Value = value; }
        }

        public int NumeroDocReferenciado
        {
            get
            {
                return _NumeroDocReferenciado.GetInt32();
            }
            set { _NumeroDocReferenciado.Value = value; }
        }

        /// <summary>
        /// Unlike the other date properties, this one is typed DateTime?. Callers can therefore
        /// assign null, and that null is what goes into the field's Value.
        /// </summary>
        public DateTime? DataEmissaoDocReferenciado
        {
            get
            {
                return _DataEmissaoDocReferenciado.GetDateTime();
            }
            set { _DataEmissaoDocReferenciado.Value = value; }
        }

        public string CodParticipanteDocReferenciado
        {
            get
            {
                return _CodParticipanteDocReferenciado.GetString();
            }
            set { _CodParticipanteDocReferenciado.Value = value; }
        }

        /// <summary>
        /// ObjType is read through GetInt32 like Id. No handler or method in this class uses it,
        /// and it is stored like any other column.
        /// </summary>
        public int ObjType
        {
            get
            {
                return _ObjType.GetInt32();
            }
            set { _ObjType.Value = value; }
        }

        #endregion;
    }
}
