/*
 * Maps the VinculoDoPlanoReceita table, which pairs an entity account with a Receita
 * reference-plan account under one vigência code, and reads it one vigência at a time. The
 * vigência code and the entity account are both marked as key. The repository filters on
 * CodigoDaVigencia alone and copies each row into a VinculoDoPlanoReceitaComPlanoEntidade.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using Obberel.DI;

namespace GaldeZa.Infra.SpedEcf.PlanoDeContas
{
    /// <summary>Tabela das contas da entidade ligadas às contas do plano referencial da Receita, por vigência.</summary>
    public class VinculoDoPlanoReceita : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = nameof(VinculoDoPlanoReceita);
        }

        public struct FieldsName
        {
            /// <summary>
            /// Column names are the property names, taken through nameof, so renaming a property
            /// changes the column it queries.
            /// </summary>
            public static readonly string CodigoDaVigencia = nameof(VinculoDoPlanoReceita.CodigoDaVigencia);
            public static readonly string CodigoDaContaDaEntidade = nameof(VinculoDoPlanoReceita.CodigoDaContaDaEntidade);
            public static readonly string CodigoDaContaDaReceita = nameof(VinculoDoPlanoReceita.CodigoDaContaDaReceita);
        }

        /// <summary>
        /// This field and the entity-account field both set Key, so the pair identifies a row; the
        /// reference-plan account is not part of the key.
        /// </summary>
        private readonly TableAdapterField m_CodigoDaVigencia = new TableAdapterField(FieldsName.CodigoDaVigencia, "Vigência", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_CodigoDaContaDaEntidade = new TableAdapterField(FieldsName.CodigoDaContaDaEntidade, "Conta da entidade", 50) { Key = true };
        private readonly TableAdapterField m_CodigoDaContaDaReceita = new TableAdapterField(FieldsName.CodigoDaContaDaReceita, "Conta do plano referencial", 50);

        public VinculoDoPlanoReceita() : base(Definition.TableName)
        {
        }

        public int CodigoDaVigencia
        {
            get { return m_CodigoDaVigencia.GetInt32(); }
            set { m_CodigoDaVigencia.Value = value; }
        }

        public string CodigoDaContaDaEntidade
        {
            get { return m_CodigoDaContaDaEntidade.GetString(); }
            set { m_CodigoDaContaDaEntidade.Value = value; }
        }

        public string CodigoDaContaDaReceita
        {
            get { return m_CodigoDaContaDaReceita.GetString(); }
            set { m_CodigoDaContaDaReceita.Value = value; }
        }
    }

    public class VinculoDoPlanoReceitaComPlanoEntidadeRepository : IVinculoDoPlanoReceitaComPlanoEntidadeRepository
    {
        public IEnumerable<VinculoDoPlanoReceitaComPlanoEntidade> GetContasVinculadas(int codigoDaVigencia)
        {
            // A vigência with no links gives an empty list. The result is materialised, so the
            // table is read once per call.
            return DBTaxOne.GetAll<VinculoDoPlanoReceita>(new KeyValuePair<string, object>(VinculoDoPlanoReceita.FieldsName.CodigoDaVigencia, codigoDaVigencia))
                .Select(v => new VinculoDoPlanoReceitaComPlanoEntidade
                {
                    CodigoDaVigencia = v.CodigoDaVigencia,
                    CodigoDaContaDaEntidade = v.CodigoDaContaDaEntidade,
                    CodigoDaContaDaReceita = v.CodigoDaContaDaReceita
                })
                .ToList();
        }
    }
}
