/*
 * Defines a lookup domain of legal-entity situations for the DCTF, keyed by
 * SituacaoPessoaJuridicaDctfEnum, and passes that enum's name to the base class as the table name.
 * The constructor hooks the base class's before-load event. The event handler supplies five fixed
 * enum values with their Portuguese display descriptions as the initial values.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DCTF.Settings
{
    public class SituacaoPessoaJuridica : TableAdapterDomain<SituacaoPessoaJuridicaDctfEnum>
    {
        public struct Definition
        {
            /// <summary>
            /// Handed to the base constructor as the table name, and spelled exactly like the enum
            /// type.
            /// </summary>
            public static readonly string TableName = "SituacaoPessoaJuridicaDctfEnum";
        }

        #region Inicialização

        /// <summary>
        /// Inicializa uma nova instância do <see cref="SituacaoPessoaJuridica"/>.
        /// </summary>
        public SituacaoPessoaJuridica() : base(Definition.TableName)
        {
            // Defers seeding to the base class's OnBeforeLoadValues event, so the list below is
            // built when that event fires rather than when the object is constructed.
            OnBeforeLoadValues += SituacaoPessoaJuridica_OnBeforeLoadValues;
        }

        /// <summary>
        /// Define os valores iniciais
        /// </summary>
        /// <param name="sender">Instância do objeto que disparou o evento.</param>
        /// <param name="e">Lista com todos parâmetros da <see cref="TableAdapter"/> carregado.</param>
        private void SituacaoPessoaJuridica_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Replaces InicialValues with a new list on every call. The first entry,
            // Naopreenchido, gives a value for when nothing is filled in. Entries are built with
            // this constructor, so each one also registers its own handler.
            InicialValues = new List<TableAdapter>()
            {
                new SituacaoPessoaJuridica() {ID = SituacaoPessoaJuridicaDctfEnum.Naopreenchido, Description = @"Não preenchido" },
                new SituacaoPessoaJuridica() {ID = SituacaoPessoaJuridicaDctfEnum.PJIniciouAtividades, Description = @"PJ iniciou atividades no mês da declaração" },
                new SituacaoPessoaJuridica() {ID = SituacaoPessoaJuridicaDctfEnum.PJExcluídaSimples, Description = @"PJ excluída do Simples no mês da declaração" },
                new SituacaoPessoaJuridica() {ID = SituacaoPessoaJuridicaDctfEnum.SurgimentoNovaPJ, Description = @"Surgimento de nova PJ em razão de fusão ou cisão no mês da declaração" },
                new SituacaoPessoaJuridica() {ID = SituacaoPessoaJuridicaDctfEnum.PJNaoEnquadra, Description = @"PJ não se enquadra em nenhuma das situações anteriores no mês da declaração" }
            };
        }

        #endregion
    }
}
