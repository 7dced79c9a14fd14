/*
 * Persists DecredContasContaveisASeremReduzidasRepasse rows through the shared
 * RepositorioDoDbGaldeZa base, which receives the transaction control and connected company from
 * the constructor. DefinirExtrutura supplies the LinqToDB mapping that the base works from. The
 * public methods wrap base queries and batch writes so a lookup by entity yields a list instead of
 * null, and an empty batch causes no write.
 */
using LinqToDB;
using LinqToDB.Mapping;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Infra.BancoDeDados;

namespace GaldeZa.DI.DECRED.Infra
{
    public class DecredContasContaveisASeremReduzidasRepasseServico : RepositorioDoDbGaldeZa<DecredContasContaveisASeremReduzidasRepasse>, IDecredContasContaveisASeremReduzidasRepasseServico
    {
        const string _nomeDaTabela = "DecredContasContaveisASeremReduzidasRepasse";

        public DecredContasContaveisASeremReduzidasRepasseServico(
            IControleDeTransacao controleDeTransacao
            , IEmpresaDoSapConectada empresaDoSapConectada
            ) : base(controleDeTransacao, empresaDoSapConectada)
        { }

        /// <summary>
        /// Maps the entity to its table with Id as primary key. Id is not declared as identity, so
        /// an insert writes whatever Id the entity already holds. Each Ignore keeps a property out
        /// of the column mapping, so LinqToDB neither reads nor writes it as a column.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredContasContaveisASeremReduzidasRepasse>()
                .HasTableName(_nomeDaTabela)
                .HasPrimaryKey(c => c.Id)
                .Ignore(c => c.PropertyChangingNotify)
                .Ignore(c => c.PropertyChangedNotify)
                .Ignore(c => c.InicialFieldName)
                .Ignore(c => c.TableAdapterLog)
                .Ignore(c => c.WithoutNotLock)
                .Ignore(c => c.InicialValues)
                .Ignore(c => c.LogCollection)
                .Ignore(c => c.InicialValue)
                .Ignore(c => c.SchemaTable)
                .Ignore(c => c.StateRecord)
                .Ignore(c => c.LockNotify)
                .Ignore(c => c.KeyFields)
                .Ignore(c => c.TableName)
                .Ignore(c => c.Collumns)
                .Ignore(c => c.AutoLog)
                .Ignore(c => c.DataRow)
                .Ignore(c => c.DBName)
                .Ignore(c => c.DefaultCreation);
        }

        /// <summary>
        /// The ?? fallback means callers get an empty list, never null, for an entity that has no
        /// rows.
        /// </summary>
        public List<DecredContasContaveisASeremReduzidasRepasse> ObterPorEntidade(int entidadeId)
            => base.ObterPor(c => c.EntidadeId == entidadeId) ?? new List<DecredContasContaveisASeremReduzidasRepasse>();

        /// <summary>
        /// These methods hide the base ones rather than override them. The empty-array early return
        /// here and in Atualizar and Remover therefore applies only to calls made through this
        /// type, not through a base-class reference.
        /// </summary>
        public new void IncluirEmLote(DecredContasContaveisASeremReduzidasRepasse[] listaDecred)
        {
            if (!listaDecred.Any()) { return; }
            base.IncluirEmLote(listaDecred);
        }

        public new void Atualizar(DecredContasContaveisASeremReduzidasRepasse[] listaDecred)
        {
            if (!listaDecred.Any()) { return; }
            base.Atualizar(listaDecred);
        }

        public new void Remover(DecredContasContaveisASeremReduzidasRepasse[] listaDecred)
        {
            if (!listaDecred.Any()) { return; }
            base.Remover(listaDecred);
        }
    }
}
