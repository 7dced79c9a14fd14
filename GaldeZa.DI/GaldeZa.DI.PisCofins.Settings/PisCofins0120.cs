/*
 * Maps one PisCofins0120 row through the TableAdapter base, with each property backed by one
 * TableAdapterField. Unlike the other adapters here, the constructor gives a new instance a
 * default MesReferencia taken from DataBaseAdapter.GetServerDate. As a result, every construction
 * calls that method.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System;
    using System.Data;

    using Obberel.DI;

    public class PisCofins0120 : TableAdapter
    {
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// DocDate and MesReferencia are both DateTime columns, read back with GetDateTime.
        /// </summary>
        TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        TableAdapterField _MesReferencia = new TableAdapterField(FieldsName.MesReferencia, FieldsDescription.MesReferencia, DbType.DateTime);
        /// <summary>
        /// InfComplementares passes the number 90 where other fields pass a DbType; it is the only
        /// field here built that way.
        /// </summary>
        TableAdapterField _InfComplementares = new TableAdapterField(FieldsName.InfComplementares, FieldsDescription.InfComplementares, 90);
        TableAdapterField _EscrituracaoSemDados = new TableAdapterField(FieldsName.EscrituracaoSemDados, FieldsDescription.EscrituracaoSemDados, DbType.Boolean);
        TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);


        /// <summary>
        /// Only MesReferencia gets a default; DocDate and the other fields are left for the caller
        /// or CopyBy to set.
        /// </summary>
        public PisCofins0120() : base(Definition.TableName)
        {
            // Setting through the property stores the full server DateTime, not just its month.
            MesReferencia = DataBaseAdapter.GetServerDate();
        }
        
        /// <summary>
        /// Chains to this(), so GetServerDate is called even for a copy. Whatever CopyBy writes
        /// into MesReferencia then replaces that default.
        /// </summary>
        public PisCofins0120(PisCofins0120 pisCofins0120) : this()
        {
            CopyBy(pisCofins0120);
        }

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

        public DateTime DocDate
        {
            get => _DocDate.GetDateTime();
            set => _DocDate.Value = value;
        }

        public DateTime MesReferencia
        {
            get => _MesReferencia.GetDateTime();
            set => _MesReferencia.Value = value;
        }

        public string InfComplementares
        {
            get => _InfComplementares.GetString();
            set => _InfComplementares.Value = value;
        }

        public bool EscrituracaoSemDados
        {
            get => _EscrituracaoSemDados.GetBool();
            set => _EscrituracaoSemDados.Value = value;
        }

        /// <summary>
        /// Uses the same column name and label as the PisCofinsSettingId field of PisCofins0110.
        /// </summary>
        public int PisCofinsSettingId
        {
            get => _PisCofinsSettingId.GetInt32();
            set => _PisCofinsSettingId.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "PisCofins0120";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string MesReferencia = "MesReferencia";
            public static readonly string InfComplementares = "InfComplementares";
            public static readonly string EscrituracaoSemDados = "EscrituracaoSemDados";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
        }

        /// <summary>
        /// DocDate and MesReferencia have their own labels here, distinct from the column names in
        /// FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string MesReferencia = "Mês Referencia";

            public static readonly string InfComplementares = "Inf. Complementares";
            public static readonly string EscrituracaoSemDados = "Escrituração Sem Dados";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
        }
    }
}
