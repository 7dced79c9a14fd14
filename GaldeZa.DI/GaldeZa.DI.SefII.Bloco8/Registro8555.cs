using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Layout of record 8555: IND_INC, VL_CONT and VL_ICMS, in that order.
    /// </summary>
    public class Registro8555 : Sped.Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// IND_INC holds 0 for normal or 1 for incentivised apportionment, per the layout notes
        /// below.
        /// </summary>
        private readonly Numerico _indTotalizacaoSubApuracao = new Numerico("IND_INC", 1, false, scale: 2);

        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, isFixed: false,
            scale: 2);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, scale: 2);

        public Registro8555() : base("8555")
        {
            AddFields();
        }

        private void AddFields()
        {
            #region Do arquivo EFD
            // 01 - REG texto - - Texto fixo contendo "8555".
            // 02 - IND_INC número(1) 0 Ou “0” – Apuração em condições normais; ou “1” – Apuração em condições especiais, incentivada (diferido, financiado ou outro previsto em legislação).
            // 03 - VL_CONT número(1-11) 2 Valor contábil, subtotalizado por Ind Inc.
            // 04 - VL_ICMS número(1-11) 2 Valor do ICMS creditado/debitado por Ind Inc.
            #endregion

            AddField(_indTotalizacaoSubApuracao);
            // Column order must follow the numbering in the region above.
            AddField(_valorContabil);
            AddField(_valorIcms);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
