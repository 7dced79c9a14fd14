/*
 * Maps one row of the PisCofinsI100 table onto TableAdapter fields and keeps its PisCofinsI200
 * children in I200List in step with it. Each property reads or writes one TableAdapterField built
 * from a FieldsName column and a FieldsDescription label. Handlers wired in the constructor drive
 * the children: selecting the row loads them, and adding or updating first checks the movement
 * date, then stamps the parent Id on each child and saves them. Removing the row deletes them. Two
 * enum properties give typed views over the integer columns IndicadorOperId and TipoProcessoId.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using GaldeZa.DI;
    using GaldeZa.DI.ProcessosReferenciado;
    using TaxOne.Tipos;

    public class PisCofinsI100 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsI100";
        }

        /// <summary>
        /// Column names. Each entry pairs with the same-named entry in FieldsDescription, and every
        /// field below is built from that pair.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMovimento = "DataMovimento";            
            public static readonly string ValorTotalFaturamento = "ValorTotalFaturamento";
            public static readonly string CstPisCofins = "CstPisCofins";
            public static readonly string ValorTotalGeral = "ValorTotalGeral";
            public static readonly string ValorTotalEspecifico = "ValorTotalEspecifico";
            public static readonly string ValorBasePisPasep = "ValorBasePisPasep";
            public static readonly string AliqPisPasep = "AliqPisPasep";
            public static readonly string ValorPisPasep = "ValorPisPasep";
            public static readonly string ValorBaseCofins = "ValorBaseCofins";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string IndicadorOperId = "IndicadorOperId";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string TipoProcessoId = "TipoProcessoId";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Labels kept parallel to FieldsName, one for each column.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMovimento = "Data do Movimento";            
            public static readonly string ValorTotalFaturamento = "Valor Total do Faturamento";
            public static readonly string CstPisCofins = "Cst PIS/COFINS";
            public static readonly string ValorTotalGeral = "Valor Total de Caráter Geral";
            public static readonly string ValorTotalEspecifico = "Valor Total de Caráter Específico";
            public static readonly string ValorBasePisPasep = "Valor da Base do PIS/PASEP";
            public static readonly string AliqPisPasep = "Alíquota do PIS/PASEP";
            public static readonly string ValorPisPasep = "Valor do PIS/PASEP";
            public static readonly string ValorBaseCofins = "Valor da Base da COFINS";
            public static readonly string AliqCofins = "Alíquota da COFINS";
            public static readonly string ValorCofins = "Valor da COFINS";
            public static readonly string IndicadorOperId = "Indicador de operações";
            public static readonly string InformacaoComplementar = "Informação Complementar";
            public static readonly string TipoProcessoId = "Processo Referenciado";
            public static readonly string NumeroProcesso = "Número Processo";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string GeradoAutomatico = "Gerado Automaticamente";
        }

        /// <summary>
        /// The only field given the extra arguments after its DbType. Its value is what the
        /// after-save handler copies into each child's I100Id, so if it is still zero at that
        /// point, every child is saved with I100Id zero.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);        
        private TableAdapterField m_ValorTotalFaturamento = new TableAdapterField(FieldsName.ValorTotalFaturamento, FieldsDescription.ValorTotalFaturamento, DbType.Decimal);
        private TableAdapterField m_CstPisCofins = new TableAdapterField(FieldsName.CstPisCofins, FieldsDescription.CstPisCofins, DbType.Int32);
        private TableAdapterField m_ValorTotalGeral = new TableAdapterField(FieldsName.ValorTotalGeral, FieldsDescription.ValorTotalGeral, DbType.Decimal);
        private TableAdapterField m_ValorTotalEspecifico = new TableAdapterField(FieldsName.ValorTotalEspecifico, FieldsDescription.ValorTotalEspecifico, DbType.Decimal);
        private TableAdapterField m_ValorBasePisPasep = new TableAdapterField(FieldsName.ValorBasePisPasep, FieldsDescription.ValorBasePisPasep, DbType.Decimal);
        private TableAdapterField m_AliqPisPasep = new TableAdapterField(FieldsName.AliqPisPasep, FieldsDescription.AliqPisPasep, DbType.Decimal);
        private TableAdapterField m_ValorPisPasep = new TableAdapterField(FieldsName.ValorPisPasep, FieldsDescription.ValorPisPasep, DbType.Decimal);
        private TableAdapterField m_ValorBaseCofins = new TableAdapterField(FieldsName.ValorBaseCofins, FieldsDescription.ValorBaseCofins, DbType.Decimal);
        private TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        private TableAdapterField m_IndicadorOperId = new TableAdapterField(FieldsName.IndicadorOperId, FieldsDescription.IndicadorOperId, DbType.Int32);
        /// <summary>
        /// Text columns take an integer in place of a DbType: 250 here and 20 for NumeroProcesso.
        /// </summary>
        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 250);
        private TableAdapterField m_tipoProcesso = new TableAdapterField(FieldsName.TipoProcessoId, FieldsDescription.TipoProcessoId, DbType.Int32);
        private TableAdapterField m_numeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 20);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// The child list is created before any handler is attached, so a fresh instance never
        /// hands a null list to SaveLines or SetState. ValidaPeriodo runs before both add and
        /// update, and the save handler runs after both.
        /// </summary>
        public PisCofinsI100() : base(Definition.TableName, false)
        {
            I200List = new List<PisCofinsI200>();
            OnBeforeAdd += PisCofinsI100_OnBeforeAdd;
            OnBeforeUpdate += PisCofinsI100_OnBeforeAdd;
            OnAfterRemove += PisCofinsI100_OnAfterRemove;
            OnAfterSelect += PisCofinsI100_OnAfterSelect;
            OnAfterAdd += PisCofinsI100_OnAfterSave;
            OnAfterUpdate += PisCofinsI100_OnAfterSave;
        }

        private void PisCofinsI100_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidaPeriodo();
        }

        /// <summary>
        /// Runs after the parent row is written. Each child is pointed at this.Id before SaveLines
        /// is called, so children added in memory are linked to this parent when they are stored.
        /// </summary>
        private void PisCofinsI100_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            I200List.ForEach(c => c.I100Id = this.Id);
            SaveLines(I200List);
        }

        /// <summary>
        /// Loading children on every select keeps I200List matched to the row just read and not to
        /// an earlier one.
        /// </summary>
        private void PisCofinsI100_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadI200List();
        }

        /// <summary>
        /// Replaces I200List with every stored PisCofinsI200 whose I100Id equals this Id. Any
        /// unsaved changes held in the old list are discarded.
        /// </summary>
        public void LoadI200List()
        {
            I200List = DBTaxOne.GetAll<PisCofinsI200>(new KeyValuePair<string, object>(PisCofinsI200.FieldsName.I100Id, Id));
        }

        /// <summary>
        /// Reloads children from storage rather than using the in-memory list, so only stored
        /// children are deleted. It then marks them all geDelete and saves. The reload depends on
        /// Id still holding the removed row's key.
        /// </summary>
        private void PisCofinsI100_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            LoadI200List();
            I200List.SetState(eState.geDelete);
            SaveLines(I200List);
        }

        /// <summary>
        /// Chains to the default constructor first, so the handlers and an empty child list exist
        /// before CopyBy takes field values from the source.
        /// </summary>
        public PisCofinsI100(PisCofinsI100 pisCofinsI100 ) : this()
        {
            CopyBy(pisCofinsI100);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public DateTime DataMovimento
        {
            get => m_DataMovimento.GetDateTime();
            set => m_DataMovimento.Value = value;
        }

        public decimal ValorTotalFaturamento
        {
            get => m_ValorTotalFaturamento.GetDecimal();
            set => m_ValorTotalFaturamento.Value = value;
        }

        public int CstPisCofins
        {
            get => m_CstPisCofins.GetInt32();
            set => m_CstPisCofins.Value = value;
        }

        public decimal ValorTotalGeral
        {
            get => m_ValorTotalGeral.GetDecimal();
            set => m_ValorTotalGeral.Value = value;
        }

        public decimal ValorTotalEspecifico
        {
            get => m_ValorTotalEspecifico.GetDecimal();
            set => m_ValorTotalEspecifico.Value = value;
        }

        public decimal ValorBasePisPasep
        {
            get => m_ValorBasePisPasep.GetDecimal();
            set => m_ValorBasePisPasep.Value = value;
        }

        public decimal AliqPisPasep
        {
            get => m_AliqPisPasep.GetDecimal();
            set => m_AliqPisPasep.Value = value;
        }

        public decimal ValorPisPasep
        {
            get => m_ValorPisPasep.GetDecimal();
            set => m_ValorPisPasep.Value = value;
        }

        public decimal ValorBaseCofins
        {
            get => m_ValorBaseCofins.GetDecimal();
            set => m_ValorBaseCofins.Value = value;
        }

        public decimal AliqCofins
        {
            get => m_AliqCofins.GetDecimal();
            set => m_AliqCofins.Value = value;
        }

        public decimal ValorCofins
        {
            get => m_ValorCofins.GetDecimal();
            set => m_ValorCofins.Value = value;
        }

        public int IndicadorOperId
        {
            get => m_IndicadorOperId.GetInt32();
            set => m_IndicadorOperId.Value = value;
        }

        /// <summary>
        /// Typed view over IndicadorOperId. The getter casts the stored int with no range check, so
        /// a value outside the enum reads back as an undefined member. The setter stores the enum's
        /// integer value.
        /// </summary>
        public IndicadorOperacoesBlocoIEnum IndicadorOperacoesEnum
        {
            get => (IndicadorOperacoesBlocoIEnum) this.IndicadorOperId;
            set => this.IndicadorOperId = value.To<int>();
        }

        public string InformacaoComplementar
        {
            get => m_InformacaoComplementar.GetString();
            set => m_InformacaoComplementar.Value = value;
        }

        public int TipoProcessoId
        {
            get => m_tipoProcesso.GetInt32();
            set => m_tipoProcesso.Value = value;
        }

        /// <summary>
        /// Same pattern over TipoProcessoId: an unchecked cast on read and the enum's integer value
        /// on write.
        /// </summary>
        public OrigemProcessoReferenciadoEnum ProcessoReferenciadoEnum
        {
            get => (OrigemProcessoReferenciadoEnum) this.TipoProcessoId;
            set => this.TipoProcessoId = value.To<int>();
        }

        public string NumeroProcesso
        {
            get => m_numeroProcesso.GetString();
            set => m_numeroProcesso.Value = value;
        }

        public int PisCofinsSettingId
        {
            get => m_PisCofinsSettingId.GetInt32();
            set => m_PisCofinsSettingId.Value = value;
        }

        public bool GeradoAutomatico
        {
            get => m_GeradoAutomatico.GetBool();
            set => m_GeradoAutomatico.Value = value;
        }

        /// <summary>
        /// Not backed by a TableAdapterField. It lives in memory and reaches storage only through
        /// the select, save and remove handlers above.
        /// </summary>
        public List<PisCofinsI200> I200List { get; set; }
        /// <summary>
        /// Throws when DataMovimento is before 1 Jan 2014. For example, 31/12/2013 fails and
        /// 01/01/2014 passes. The message shows the limit formatted as 01/2014.
        /// </summary>
        public void ValidaPeriodo()
        {
            var dataMinima = new DateTime(2014, 1, 1);
            if (this.DataMovimento < dataMinima)
            {
                throw new Exception($"Não é possível gerar movimentos com data inferior a [{dataMinima.ToString("MM/yyyy")}]");
            }
        }
    }
}
