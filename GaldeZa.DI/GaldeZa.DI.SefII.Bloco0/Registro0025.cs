/*
 * Writes the "0025" record. Two five-digit fields, COD_BF_ICMS and COD_BF_ISS, are registered in
 * that column order. Each Append copies the store's CodigoBeneficiarioIcms and
 * CodigoBeneficiarioIss into them, then writes one line.
 */
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    class Registro0025 : Registro
    {
        private readonly IStoreSef _storeSef;

        private readonly NumericoCodigoIdentificacao _codigoBeneficiarioIcms
            = new NumericoCodigoIdentificacao("COD_BF_ICMS", 5, true);

        private readonly NumericoCodigoIdentificacao _codigoBeneficiarioIss
            = new NumericoCodigoIdentificacao("COD_BF_ISS", 5, true);

        public Registro0025(IStoreSef storeSef) 
            : base("0025")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField<NumericoCodigoIdentificacao>(_codigoBeneficiarioIcms);
            AddField<NumericoCodigoIdentificacao>(_codigoBeneficiarioIss); 
        }

        /// <summary>
        /// The arguments after the builder are not used. The values are read from the store at call
        /// time, so each line reflects the store's current state.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _codigoBeneficiarioIcms.Value = _storeSef.CodigoBeneficiarioIcms;
            _codigoBeneficiarioIss.Value = _storeSef.CodigoBeneficiarioIss;
            AppendLine(stringBuilder);
        }
    }
}
