/*
 * Declares the "0460" record layout with fifteen fields, from IND_DA to AUT_BCO, which the
 * constructor registers with the base. Append has an empty body, so calling it leaves the builder
 * unchanged.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0460 : Registro
    {
        private readonly IStoreSef _parameterSef;
        private readonly Campos.Alpha _indDa = new Campos.Alpha("IND_DA");
        private readonly Campos.Alpha _descrDa = new Campos.Alpha("DESCR_DA");
        private readonly Campos.Alpha _uf = new Campos.Alpha("UF", 2);
        /// <summary>
        /// COD_MUN uses the same type and second argument as COD_MUN in 0150 and 0465.
        /// </summary>
        private readonly Campos.NumericoCodigoIdentificacao _codMun = new Campos.NumericoCodigoIdentificacao("COD_MUN", 7);
        private readonly Campos.Numerico _perRef = new Campos.Numerico("PER_REF", 6);
        private readonly Campos.Alpha _numDa = new Campos.Alpha("NUM_DA");
        private readonly Campos.Numerico _vlDa = new Campos.Numerico("VL_DA", 1);
        /// <summary>
        /// DT_VCTO and DT_PGTO use NumericoData, the date field type also used for DT_DOC in 0465
        /// and 0470.
        /// </summary>
        private readonly Campos.NumericoData _dtVcto = new Campos.NumericoData("DT_VCTO");
        private readonly Campos.Numerico _vlDesc = new Campos.Numerico("VL_DESC", 1);
        private readonly Campos.Numerico _vlMor = new Campos.Numerico("VL_MOR", 1);
        private readonly Campos.Numerico _vlJrs = new Campos.Numerico("VL_JRS", 1);
        private readonly Campos.Numerico _vlMul = new Campos.Numerico("VL_MUL", 1);
        private readonly Campos.Numerico _vlPgto = new Campos.Numerico("VL_PGTO", 1);
        private readonly Campos.NumericoData _dtPgto = new Campos.NumericoData("DT_PGTO");
        private readonly Campos.Alpha _autBco = new Campos.Alpha("AUT_BCO");

        public Registro0460(IStoreSef parameterSef) : base("0460")
        {
            _parameterSef = parameterSef;
            AddField();
        }

        /// <summary>
        /// Registers fields in declaration order, except that VL_MUL goes before VL_JRS and VL_MOR,
        /// the reverse of how these three are declared.
        /// </summary>
        private void AddField()
        {
            this.AddField(_indDa);
            this.AddField(_descrDa);
            this.AddField(_uf);
            this.AddField(_codMun);
            this.AddField(_perRef);
            this.AddField(_numDa);
            this.AddField(_vlDa);
            this.AddField(_dtVcto);
            this.AddField(_vlDesc);
            this.AddField(_vlMul);
            this.AddField(_vlJrs);
            this.AddField(_vlMor);
            this.AddField(_vlPgto);
            this.AddField(_dtPgto);
            this.AddField(_autBco);
        }

        /// <summary>
        /// chaveRegistroSuperior is not read, and no field is assigned here.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

    }
}
