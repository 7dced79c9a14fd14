/*
 * Writes the C110 lines for the parent record's movements. Only movements that carry a
 * complementary observation are used, and they are grouped so each distinct pair of entity and
 * observation text counts once. Each pair is matched against the store's complementary information
 * entries by establishment id and text, and every match is written as one line holding its code
 * and text.
 */
namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    #region Namespace

    using System.Linq;
    using System.Linq.Expressions;
    using Sped.Campos;
    using Entidades;
    using Sped;
    using Tipos;

    #endregion

    /// <summary>
    /// COD_INF Código da informação complementar do documento fiscal (campo 02 do Registro 0450).
    /// 
    /// TXT_COMPL Texto livre.
    /// </summary>
    public class RegistroC110 : Registro
    {
        #region Attributes

        private readonly IContribStore _contribStore;

        #endregion

        #region Properties

        private readonly Alpha _codigo = new Alpha("COD_INF", 6, false);

        private readonly Alpha _descricao = new Alpha("TXT_COMPL", 255, false, false);
        #endregion

        #region Constructors

        public RegistroC110(IContribStore contribStore) : base("C110")
        {
            _contribStore = contribStore;

            // The order of the AddField calls sets the column order: COD_INF, then TXT_COMPL.
            AddFields();
        }

        #endregion

        #region Methods

        private void AddFields()
        {
            AddField(_codigo);

            AddField(_descricao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no stored entries the join below cannot match anything, so the method returns
            // before querying movements.
            if (_contribStore.InformacoesComplementares.Count == 0)
                return;

            #region Obtem Apenas Registros Com Informações nas observações Complementares

            IQueryable<MovimentoContrib> movimentoContribs = chaveRegistroSuperior
                                                            .ChaveSuperiorComoMovimentoContribs()
                                                            .SomenteComObservacoes();

            // Grouping collapses repeats. For example, three movements with the same entity and
            // the same observation become one group, so the matching entry is written once rather
            // than three times.
            var result =
                                                            movimentoContribs
                                                            .GroupBy(c => new { c.Entidade, 
                                                                                Texto = c.ObservacaoComplementar });

            if (!result.Any())
                return;

            #endregion

            // A group with no stored entry is dropped. If two stored entries share the same
            // establishment and text, that group yields two lines.
            var result2 = from x in result
                          join d in _contribStore.InformacoesComplementares
                          on new { x.Key.Entidade, x.Key.Texto }
                          equals new { Entidade = d.EstabelecimentoId, d.Texto }
                          select d;

            foreach (var regC110 in result2)
            {   
                // The same field objects are reused on every pass, and each AppendLine writes
                // their current values.
                _codigo.Value = regC110.Codigo;
                _descricao.Value = regC110.Texto;

                AppendLine(stringBuilder);
            }
        }

        #endregion
    }
}
