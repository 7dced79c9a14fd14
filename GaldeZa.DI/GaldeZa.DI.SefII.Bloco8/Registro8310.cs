/*
 * Writes one line of record 8310 with nine numeric fields, and every field is set to zero on each
 * call. The movimentos list is not read, so the line is the same whatever the period's movements
 * are. Like the other children here, it is reached through the list-based Append; the params
 * overload throws NotSupportedException.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Informações Consolidadas do Serviço do Usuário – Consumidor
    /// </summary>
    public class Registro8310 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indTipoFornecimento = new Numerico("IND_CC", 1);

        /// <summary>
        /// COD_CONS uses the longer Numerico constructor with length 2, like the other code-like
        /// fields of this block, yet it is still filled with zero below.
        /// </summary>
        private readonly Numerico _codConsolidacao = new Numerico("COD_CONS", 2, true, false, 0);

        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1);

        private readonly Numerico _valorIss = new Numerico("VL_OP_ISS", 1);

        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1);

        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 1);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1);

        private readonly Numerico _icmsIsentas = new Numerico("VL_ISNT_ICMS", 1);

        private readonly Numerico _icmsOutras = new Numerico("VL_OUT_ICMS", 1);

        public Registro8310() : base("8310")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indTipoFornecimento);
            AddField(_codConsolidacao);
            AddField(_valorContabil);
            AddField(_valorIss);
            AddField(_valorIcmsSt);
            AddField(_baseIcms);
            AddField(_valorIcms);
            AddField(_icmsIsentas);
            AddField(_icmsOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The fields are instance state that is reused across calls. Assigning every one just
            // before AppendLine keeps values from an earlier call out of this line.
            _indTipoFornecimento.Value = decimal.Zero;
            _codConsolidacao.Value = decimal.Zero;
            _valorContabil.Value = decimal.Zero;
            _valorIss.Value = decimal.Zero;
            _valorIcmsSt.Value = decimal.Zero;
            _baseIcms.Value = decimal.Zero;
            _valorIcms.Value = decimal.Zero;
            _icmsIsentas.Value = decimal.Zero;
            _icmsOutras.Value = decimal.Zero;

            AppendLine(stringBuilder);
        }
    }
}
