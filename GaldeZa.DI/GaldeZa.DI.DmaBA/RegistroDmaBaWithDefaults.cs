/*
 * Base record whose first three fields hold the year, month and state registration, filled from
 * ParametroDmaBa just before each line is written.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public abstract class RegistroDmaBaWithDefaults : RegistroDmaBa
    {
        public readonly NumericoDmaBa _anoReferencia = new NumericoDmaBa("ANO_REFERENCIA", 4, true, true, 0);

        public readonly NumericoCodigoIdentificacaoDmaBa _mesReferencia = new NumericoCodigoIdentificacaoDmaBa("MES_REFERENCIA", 2, true);

        public readonly NumericoCodigoIdentificacaoDmaBa _inscricaoEstadual = new NumericoCodigoIdentificacaoDmaBa("INSC_ESTADUAL", 9, true);

        /// <summary>
        /// AddField order fixes field order, so these three fields come before any field a subclass
        /// adds in its own constructor.
        /// </summary>
        protected RegistroDmaBaWithDefaults(string registro) : base(registro)
        {
            AddField(_anoReferencia);
            AddField(_mesReferencia);
            AddField(_inscricaoEstadual);

            NotIncludeLineDelimiter = true;
        }

        private void SetDefeaults()
        {
            var estabelecimento = ParametroDmaBa.Estabelecimento;

            _anoReferencia.Value = ParametroDmaBa.DataInicio.Year;
            _mesReferencia.Value = ParametroDmaBa.DataInicio.Month;
            _inscricaoEstadual.Value = estabelecimento.IE;

        }

        /// <summary>
        /// ParametroDmaBa and its Estabelecimento must be set first, or SetDefeaults throws
        /// NullReferenceException. The values are refreshed on every call.
        /// </summary>
        public override void AppendLine(IStringBuilder stringBuilder)
        {
            SetDefeaults();
            base.AppendLine(stringBuilder);
        }

    }
}
