/*
 * Maps the VigenciaDoPlanoDeContas table through the TableAdapter base and reads it through
 * DBTaxOne. Each property reads and writes a TableAdapterField whose name comes from FieldsName.
 * The repository asks DBTaxOne for every row of one entity and copies the four values into domain
 * VigenciaDoVinculoDoPlanoDeContas objects, collected into a list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using Obberel.DI;

namespace GaldeZa.Infra.SpedEcf.PlanoDeContas
{
    /// <summary>Tabela das vigências do vínculo do plano de contas da entidade com o plano referencial.</summary>
    public class VigenciaDoPlanoDeContas : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// nameof keeps the table name equal to the class name, so renaming the class changes
            /// the table it reads.
            /// </summary>
            public static readonly string TableName = nameof(VigenciaDoPlanoDeContas);
        }

        public struct FieldsName
        {
            /// <summary>
            /// Column names are the property names, taken through nameof, so renaming a property
            /// changes the column it queries.
            /// </summary>
            public static readonly string Codigo = nameof(VigenciaDoPlanoDeContas.Codigo);
            public static readonly string EntidadeId = nameof(VigenciaDoPlanoDeContas.EntidadeId);
            public static readonly string DataDaVigencia = nameof(VigenciaDoPlanoDeContas.DataDaVigencia);
            public static readonly string TributacaoLucro = nameof(VigenciaDoPlanoDeContas.TributacaoLucro);
        }

        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, "Código", DbType.Int32, 11, null, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_DataDaVigencia = new TableAdapterField(FieldsName.DataDaVigencia, "Data da vigência", DbType.DateTime);
        private readonly TableAdapterField m_TributacaoLucro = new TableAdapterField(FieldsName.TributacaoLucro, "Tributação do lucro (plano referencial)", 2);

        public VigenciaDoPlanoDeContas() : base(Definition.TableName)
        {
        }

        public int Codigo
        {
            get { return m_Codigo.GetInt32(); }
            set { m_Codigo.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataDaVigencia
        {
            get { return m_DataDaVigencia.GetDateTime(); }
            set { m_DataDaVigencia.Value = value; }
        }

        public string TributacaoLucro
        {
            get { return m_TributacaoLucro.GetString(); }
            set { m_TributacaoLucro.Value = value; }
        }
    }

    public class VigenciaDoPlanoDeContasRepository : IVigenciaDoPlanoDeContasRepository
    {
        public IEnumerable<VigenciaDoVinculoDoPlanoDeContas> GetVigencias(int entidadeId)
        {
            // Filters on EntidadeId only and applies no ordering here; an entity with no rows
            // yields an empty list. The result is materialised, so the table is read once per
            // call.
            return DBTaxOne.GetAll<VigenciaDoPlanoDeContas>(new KeyValuePair<string, object>(VigenciaDoPlanoDeContas.FieldsName.EntidadeId, entidadeId))
                .Select(v => new VigenciaDoVinculoDoPlanoDeContas
                {
                    Codigo = v.Codigo,
                    EntidadeId = v.EntidadeId,
                    DataDaVigencia = v.DataDaVigencia,
                    TributacaoLucro = v.TributacaoLucro
                })
                .ToList();
        }
    }
}
