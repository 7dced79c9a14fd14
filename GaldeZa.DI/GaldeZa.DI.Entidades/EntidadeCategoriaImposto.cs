/*
 * Maps one row of the "EntidadeCategoriaImposto" table, which links an entity to a tax category
 * and a tax type through integer columns. Every instance registers a relation log table when it is
 * created. The class also builds a default list pairing fixed category ids with tax types. The
 * TipoImpostoEnum property is a typed view over the same stored TipoImpostoId value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.LogTables;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades
{
    public class EntidadeCategoriaImposto : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_CategoriaImpostoId = new TableAdapterField(FieldsName.CategoriaImpostoId, FieldsDescription.CategoriaImpostoId, DbType.Int32);
        private readonly TableAdapterField m_TipoImpostoId = new TableAdapterField(FieldsName.TipoImpostoId, FieldsDescription.TipoImpostoId, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "EntidadeCategoriaImposto";
        }
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CategoriaImpostoId = "CategoriaImpostoId";
            public static readonly string TipoImpostoId = "TipoImpostoId"; 
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string CategoriaImpostoId = "Categoria do Imposto (B1)";
            public static readonly string TipoImpostoId = "Tipo de Imposto";
        }

        /// <summary>
        /// Every construction calls ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao with this
        /// instance, including the copy constructor and each row built by GetDefaultNfTaxId.
        /// </summary>
        public EntidadeCategoriaImposto() : base(Definition.TableName, false)
        {
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chaining to this() registers the log table before CopyBy fills the fields from the
        /// source instance.
        /// </summary>
        public EntidadeCategoriaImposto(EntidadeCategoriaImposto pEntidadeCategoriaImposto) : this()
        {
            CopyBy(pEntidadeCategoriaImposto);
        }

        #region Properts
         public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int CategoriaImpostoId
        {
            get { return m_CategoriaImpostoId.GetInt32(); }
            set { m_CategoriaImpostoId.Value = value; }
        }

        public int TipoImpostoId
        {
            get { return m_TipoImpostoId.GetInt32(); }
            set { m_TipoImpostoId.Value = value; }
        }

        /// <summary>
        /// Reads and writes the same field as TipoImpostoId, so setting either property changes
        /// both. A stored integer that matches no member still casts without error and yields an
        /// unnamed enum value.
        /// </summary>
        public TipoImpostoEnum TipoImpostoEnum
        {
            get { return (TipoImpostoEnum)TipoImpostoId; }
            set { TipoImpostoId = value.To<int>(); }
        }
        #endregion

        /// <summary>
        /// Returns a new list of seven unsaved rows on each call. Each row has only
        /// CategoriaImpostoId and the tax type set, so Id and EntidadeId keep their field defaults.
        /// Callers must fill EntidadeId before persisting the rows. Building the list also triggers
        /// seven log-table registrations through the constructor.
        /// </summary>
        public static List<EntidadeCategoriaImposto> GetDefaultNfTaxId()
        {
            var lista = new List<EntidadeCategoriaImposto>() {
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -6, TipoImpostoEnum = TipoImpostoEnum.Icms },
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -5, TipoImpostoEnum = TipoImpostoEnum.IcmsSt },
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -4, TipoImpostoEnum = TipoImpostoEnum.IPI },
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -8, TipoImpostoEnum = TipoImpostoEnum.Pis },
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -10, TipoImpostoEnum = TipoImpostoEnum.Cofins },
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -7, TipoImpostoEnum = TipoImpostoEnum.Iss },
                  new EntidadeCategoriaImposto() { CategoriaImpostoId = -11, TipoImpostoEnum = TipoImpostoEnum.II }
            };

            return lista;
        }
    }
}
