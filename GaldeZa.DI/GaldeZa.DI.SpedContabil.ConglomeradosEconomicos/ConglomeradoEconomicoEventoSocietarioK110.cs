/*
 * Maps one row of the ConglomeradoEconomicoEventoSocietarioK110 table onto typed properties, each
 * backed by a TableAdapterField, and hooks rules into the adapter's lifecycle events. Before an
 * add or update, the year of DataDoEvento is compared with the year of DataFinal on the
 * consolidated company reached through EmpresaConsolidadaId. The save is stopped with an exception
 * when the two years differ by more than one. Before a remove, the participant rows linked to this
 * event by Id and ParametroEcdId are removed first. The integer Evento column is also exposed as
 * EventoSocietarioEnum, which the three role checks read.
 */
using Obberel.DI;
using Obberel.Framework.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoEventoSocietarioK110 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoEventoSocietarioK110";
        }

        #region Fields Name
        /// <summary>
        /// The string values are the column names given to each TableAdapterField below, and
        /// FieldsDescription holds the matching captions.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EmpresaConsolidadaId = "EmpresaConsolidadaId";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string Evento = "Evento";
            public static readonly string DataDoEvento = "DataDoEvento";
        }
        #endregion

        #region Fields Description
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EmpresaConsolidadaId = "Empresa Consolidada";
            public static readonly string ParametroEcdId = "Parametro Ecd";
            public static readonly string Evento = "Evento";
            public static readonly string DataDoEvento = "Data Do Evento";
        }
        #endregion

        #region Constructor
        public ConglomeradoEconomicoEventoSocietarioK110() : base(Definition.TableName, false)
        {
            // Handlers are attached per instance, so every adapter built through this constructor
            // gets both the cascade on remove and the year check.
            OnBeforeRemove += ConglomeradoEconomicoEventoSocietarioK110_OnBeforeRemove;

            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
        }

        /// <summary>
        /// Runs for both add and update. The consolidated company is read once into a local,
        /// because each access to ObterEmpresaConsolidada does a fresh lookup. Only years are
        /// compared: with DataFinal in year N, an event in N-1, N or N+1 passes, while N-2 or N+2
        /// throws and stops the save.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            var empresaConsolidada = this.ObterEmpresaConsolidada;
            if (this.DataDoEvento.Year > empresaConsolidada.DataFinal.Year + 1 ||  this.DataDoEvento.Year < empresaConsolidada.DataFinal.Year - 1)
            {
                throw new Exception($"O ano {this.DataDoEvento.Year} deve corresponder ao ano da data final da " +
                    $"empresa consolidada [{empresaConsolidada.DataFinal.Year}] ou ser um ano anterior ou posterior");
            }
        }
        #endregion

        #region Methods Methods
        /// <summary>
        /// Looked up by the current EmpresaConsolidadaId on every read, and nothing is cached.
        /// </summary>
        public ConglomeradoEconomicoEmpresaConsolidadaK100 ObterEmpresaConsolidada
        {
            get
            {
                return DBTaxOne.GetByKey<ConglomeradoEconomicoEmpresaConsolidadaK100>(EmpresaConsolidadaId);
            }
        }
        /// <summary>
        /// Removes each participant returned by ObterEmpresasPerticipantes, one at a time, so the
        /// event's participants go with it.
        /// </summary>
        private void ConglomeradoEconomicoEventoSocietarioK110_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ObterEmpresasPerticipantes().ForEach(c =>{
                c.Remove();
            });
        }
        /// <summary>
        /// Filters on two columns: this row's Id as EventoSocietarioId, and its ParametroEcdId.
        /// Participants of the same event id under another ParametroEcdId are not returned.
        /// </summary>
        public List<ConglomeradoEconomicoEmpresaParticipanteK115> ObterEmpresasPerticipantes()
        {
            return DBTaxOne.GetAll<ConglomeradoEconomicoEmpresaParticipanteK115>(
                new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaParticipanteK115.FieldsName.EventoSocietarioId, this.Id),
                new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaParticipanteK115.FieldsName.ParametroEcdId, this.ParametroEcdId));
        }

        /// <summary>
        /// True for any of four event kinds. Alienation and acquisition each have a separate check
        /// below.
        /// </summary>
        public bool EmpresaSucessora()
        {
            return EventoSocietarioEnum == EventoSocietarioEnum.Fusao
                || EventoSocietarioEnum == EventoSocietarioEnum.CisaoParcial
                || EventoSocietarioEnum == EventoSocietarioEnum.CisaoTotal
                || EventoSocietarioEnum == EventoSocietarioEnum.Incorporacao;
        }

        public bool EmpresaAlienante()
        {
            return EventoSocietarioEnum == EventoSocietarioEnum.Alienacao;
        }

        public bool EmpresaAdquirente()
        {
            return EventoSocietarioEnum == EventoSocietarioEnum.Aquisicao;
        }
        #endregion
        #region Fields
        /// <summary>
        /// Only the Id field passes the extra constructor arguments 11, 0, true, true. The other
        /// fields give only a name, a description and a DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EmpresaConsolidadaId = new TableAdapterField(FieldsName.EmpresaConsolidadaId, FieldsDescription.EmpresaConsolidadaId, DbType.Int32);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_Evento = new TableAdapterField(FieldsName.Evento, FieldsDescription.Evento, DbType.Int32);
        private readonly TableAdapterField m_DataDoEvento = new TableAdapterField(FieldsName.DataDoEvento, FieldsDescription.DataDoEvento, DbType.DateTime);
        #endregion

        #region Properties
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int EmpresaConsolidadaId
        {
            get { return m_EmpresaConsolidadaId.GetInt32(); }
            set { m_EmpresaConsolidadaId.Value = value; }
        }
        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }
        public int Evento
        {
            get { return m_Evento.GetInt32(); }
            set { m_Evento.Value = value; }
        }
        /// <summary>
        /// Reads and writes the same stored integer as Evento, casting to and from the enum. An
        /// integer outside the enum's defined values still casts without error.
        /// </summary>
        public EventoSocietarioEnum EventoSocietarioEnum
        {
            get { return (EventoSocietarioEnum)Evento; }
            set { Evento = value.To<int>(); }
        }
        public DateTime DataDoEvento
        {
            get { return m_DataDoEvento.GetDateTime(); }
            set { m_DataDoEvento.Value = value; }
        }
        #endregion
    }
}
