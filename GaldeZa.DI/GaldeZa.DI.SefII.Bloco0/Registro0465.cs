/*
 * Declares the "0465" record layout: operation and issuer indicators; the CNPJ, CPF, UF, IE,
 * COD_MUN and IM identifiers; document model, situation, series, key, number and date; and value
 * fields from VL_DOC to VOL. All of these are registered with the base in the constructor. Append
 * has an empty body, so the record writes nothing when appended.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0465 : Registro
    {
        private readonly IStoreSef _parameterSef;
        private readonly Campos.Numerico _indOp = new Campos.Numerico("IND_OPER", 1);
        private readonly Campos.Numerico _indEmit = new Campos.Numerico("IND_EMIT", 1);
        /// <summary>
        /// Here CNPJ and CPF are plain Numerico fields, while 0150 declares them as
        /// NumericoCodigoIdentificacao; IE and IM are likewise Alpha here but
        /// AlphaCodigoIndentificacao there.
        /// </summary>
        private readonly Campos.Numerico _cnpj = new Campos.Numerico("CNPJ", 14);
        private readonly Campos.Numerico _cpf = new Campos.Numerico("CPF", 11);
        private readonly Campos.Alpha _uf = new Campos.Alpha("UF", 2);
        private readonly Campos.Alpha _ie = new Campos.Alpha("IE");
        private readonly Campos.NumericoCodigoIdentificacao _codMun = new Campos.NumericoCodigoIdentificacao("COD_MUN", 7);
        private readonly Campos.Alpha _im = new Campos.Alpha("IM");
        private readonly Campos.Alpha _codMod = new Campos.Alpha("COD_MOD");
        /// <summary>
        /// COD_SIT and COD_MUN are the only fields in this record declared as
        /// NumericoCodigoIdentificacao; COD_SIT's second argument is 2.
        /// </summary>
        private readonly Campos.NumericoCodigoIdentificacao _codSit = new Campos.NumericoCodigoIdentificacao("COD_SIT", 2);
        private readonly Campos.Alpha _ser = new Campos.Alpha("SER");
        private readonly Campos.Numerico _sub = new Campos.Numerico("SUB", 1);
        private readonly Campos.Alpha _chvNfeCte = new Campos.Alpha("CHV_NFE_CTE");
        private readonly Campos.Numerico _numDoc = new Campos.Numerico("NUM_DOC", 1);
        private readonly Campos.NumericoData _dtDoc = new Campos.NumericoData("DT_DOC");
        /// <summary>
        /// Every value field from VL_DOC through VOL is Numerico with second argument 1, as are
        /// IND_OPER, IND_EMIT, SUB and NUM_DOC.
        /// </summary>
        private readonly Campos.Numerico _vlDoc = new Campos.Numerico("VL_DOC", 1);
        private readonly Campos.Numerico _vlIss = new Campos.Numerico("VL_ISS", 1);
        private readonly Campos.Numerico _vlRt = new Campos.Numerico("VL_RT", 1);
        private readonly Campos.Numerico _vlIcms = new Campos.Numerico("VL_ICMS", 1);
        private readonly Campos.Numerico _vlIcmsSt = new Campos.Numerico("VL_ICMS_ST", 1);
        private readonly Campos.Numerico _vlAt = new Campos.Numerico("VL_AT", 1);
        private readonly Campos.Numerico _vlIpi = new Campos.Numerico("VL_IPI", 1);
        private readonly Campos.Numerico _vol = new Campos.Numerico("VOL", 1);

        public Registro0465(IStoreSef parameterSef) : base("0465")
        {
            _parameterSef = parameterSef;
            AddField();
        }

        /// <summary>
        /// Registration sequence differs from declaration order: NUM_DOC is registered first, and
        /// the value fields come last with VOL at the end.
        /// </summary>
        private void AddField()
        {
            this.AddField(_numDoc);
            this.AddField(_indOp);
            this.AddField(_indEmit);
            this.AddField(_im);
            this.AddField(_ie);
            this.AddField(_dtDoc);
            this.AddField(_cpf);
            this.AddField(_codSit);
            this.AddField(_codMun);
            this.AddField(_codMod);
            this.AddField(_cnpj);
            this.AddField(_chvNfeCte);
            this.AddField(_ser);
            this.AddField(_sub);
            this.AddField(_sub);
            this.AddField(_uf);
            this.AddField(_vlAt);
            this.AddField(_vlDoc);
            this.AddField(_vlIcms);
            this.AddField(_vlIcmsSt);
            this.AddField(_vlIss);
            this.AddField(_vlIpi);
            this.AddField(_vlRt);
            this.AddField(_vol);
        }

        /// <summary>
        /// No field is assigned and nothing is written; the keys in chaveRegistroSuperior are not
        /// read.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }

}
