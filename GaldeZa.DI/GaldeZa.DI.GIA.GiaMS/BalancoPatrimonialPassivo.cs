/*
 * Builds the GIA-MS record with code "10" from ten numeric fields whose names follow the liability
 * and equity side of a balance sheet. The constructor registers the fields with RegistroGiaMs in a
 * fixed sequence. Each Append then sets every Value to null before calling the inherited
 * AppendLine, so the record's content does not depend on any earlier state of the instance.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class BalancoPatrimonialPassivo : RegistroGiaMs
    {
        /// <summary>
        /// Every field here uses the same arguments (15, true, true, 2) as the numeric fields of
        /// record "09", so both balance-sheet sides are shaped alike.
        /// </summary>
        private readonly NumericoGiaMs _valorCirculantePassivo = new NumericoGiaMs("Gia_ValorCirculantePassivo", 15, true, true, 2);
        private readonly NumericoGiaMs _valorFornecedores = new NumericoGiaMs("Gia_ValorFornecedores", 15, true, true, 2);
        private readonly NumericoGiaMs _valorEmprestimoFinanciamento = new NumericoGiaMs("Gia_ValorEmprestimoFinanciamento", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrasContasPassivoCirculante = new NumericoGiaMs("Gia_ValorOutrasContasPassivoCirculante", 15, true, true, 2);
        private readonly NumericoGiaMs _valorExigivelLongoPrazo = new NumericoGiaMs("Gia_ValorExigivelLongoPrazo", 15, true, true, 2);
        private readonly NumericoGiaMs _valorResultadoExerciciosFuturos = new NumericoGiaMs("Gia_ValorResultadoExerciciosFuturos", 15, true, true, 2);
        private readonly NumericoGiaMs _valorPatrimonioLiquido = new NumericoGiaMs("Gia_ValorPatrimonioLiquido", 15, true, true, 2);
        private readonly NumericoGiaMs _valorCapitalSocial = new NumericoGiaMs("Gia_ValorCapitalSocial", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrasContasPatrimonioLiquido = new NumericoGiaMs("Gia_ValorOutrasContasPatrimonioLiquido", 15, true, true, 2);
        private readonly NumericoGiaMs _valorTotalGeralPassivo = new NumericoGiaMs("Gia_ValorTotalGeralPassivo", 15, true, true, 2);

        /// <summary>
        /// The code "10" goes to the base, and the fields are registered immediately so they exist
        /// before any Append.
        /// </summary>
        public BalancoPatrimonialPassivo() : base("10")
        {
            AddFields();
        }

        /// <summary>
        /// The call sequence fixes the registered order, running from the current-liability group
        /// down to the grand total; adding a field means adding it both here and in Append.
        /// </summary>
        private void AddFields()
        {
            AddField<NumericoGiaMs>(_valorCirculantePassivo);
            AddField<NumericoGiaMs>(_valorFornecedores);
            AddField<NumericoGiaMs>(_valorEmprestimoFinanciamento);
            AddField<NumericoGiaMs>(_valorOutrasContasPassivoCirculante);
            AddField<NumericoGiaMs>(_valorExigivelLongoPrazo);
            AddField<NumericoGiaMs>(_valorResultadoExerciciosFuturos);
            AddField<NumericoGiaMs>(_valorPatrimonioLiquido);
            AddField<NumericoGiaMs>(_valorCapitalSocial);
            AddField<NumericoGiaMs>(_valorOutrasContasPatrimonioLiquido);
            AddField<NumericoGiaMs>(_valorTotalGeralPassivo);
        }

        /// <summary>
        /// The parameters are unused; the method only clears values and writes.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // All ten Values are nulled on every call, so repeated calls on one instance produce
            // the same result.
            _valorCirculantePassivo.Value = null;
            _valorFornecedores.Value = null;
            _valorEmprestimoFinanciamento.Value = null;
            _valorOutrasContasPassivoCirculante.Value = null;
            _valorExigivelLongoPrazo.Value = null;
            _valorResultadoExerciciosFuturos.Value = null;
            _valorPatrimonioLiquido.Value = null;
            _valorCapitalSocial.Value = null;
            _valorOutrasContasPatrimonioLiquido.Value = null;
            _valorTotalGeralPassivo.Value = null;
            // The builder is written to only after every field has been cleared.
            AppendLine(stringBuilder);
        }
    }
}
