/*
 * Emits record "15" as one line with a one-character movement code, a two-character state code and
 * three numeric values. Append sets every field to null before writing, so the shown code never
 * fills them from the store or from chaveRegistroSuperior.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    /// <summary>
    /// REGISTRO 15: ICMS COBRADO POR SUBSTIT. TRIBUTÁRIA 
    ///              OU SIMILAR DO ST - OPERAÇÕES COM OUTRAS UFs
    /// </summary>
    public class ICMSCobradoSubstituicaoTributariaOperacoesEstaduais : RegistroGiaMs
    {
        /// <summary>
        /// The two codes are built with 1 and 2 as their second argument.
        /// </summary>
        private readonly AlphaGiaMs _tipoMovimentacaoCodigo  = new AlphaGiaMs("Gia_TipoMovimentacaoCodigo", 1);
        private readonly AlphaGiaMs _ufCodigo                = new AlphaGiaMs("Gia_UfCodigo", 2);

        /// <summary>
        /// The three value fields use the same arguments as the stock values in record 05 (13,
        /// true, true, 2).
        /// </summary>
        private readonly NumericoGiaMs _valorPetroleo = new NumericoGiaMs("Gia_ValorPetrole", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEnergia  = new NumericoGiaMs("Gia_ValorEnergia", 13, true, true, 2);
        private readonly NumericoGiaMs _valorOutros   = new NumericoGiaMs("Gia_ValorOutros", 13, true, true, 2);


        public ICMSCobradoSubstituicaoTributariaOperacoesEstaduais() : base("15") 
        {
            AddFields();
        }

        /// <summary>
        /// The codes are registered before the values, which sets the field order the base record
        /// receives.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_tipoMovimentacaoCodigo);
            this.AddField(_ufCodigo);

            this.AddField(_valorPetroleo);
            this.AddField(_valorEnergia);
            this.AddField(_valorOutros);
        }


        /// <summary>
        /// All five fields are cleared on each call, so nothing set by earlier code reaches the
        /// line written by AppendLine.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _tipoMovimentacaoCodigo.Value = null;
            _ufCodigo.Value = null;
            
            _valorPetroleo.Value = null;
            _valorEnergia.Value  = null;
            _valorOutros.Value   = null;

            AppendLine(stringBuilder);
        }
    }
}
