/*
 * Declares the "0470" record layout of ten fields, from COD_MOD to VL_ICMS, registered in the
 * constructor. Append has an empty body, so appending the record writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0470 : Registro
    {
        private readonly IStoreSef _parameterSef;
        /// <summary>
        /// COD_MOD and ECF_FAB are Alpha with second arguments 2 and 20, while the counters and
        /// values are Numerico with argument 1.
        /// </summary>
        private readonly Campos.Alpha _codMod = new Campos.Alpha("COD_MOD", 2);
        private readonly Campos.Numerico _ecfCx = new Campos.Numerico("ECF_CX", 1);
        private readonly Campos.Alpha _ecfFab = new Campos.Alpha("ECF_FAB", 20);
        private readonly Campos.Numerico _cro = new Campos.Numerico("CRO", 1);
        private readonly Campos.Numerico _crz = new Campos.Numerico("CRZ", 1);
        private readonly Campos.Numerico _numDoc = new Campos.Numerico("NUM_DOC", 1);
        private readonly Campos.NumericoData _dtDoc = new Campos.NumericoData("DT_DOC");
        private readonly Campos.Numerico _vlDoc = new Campos.Numerico("VL_DOC", 1);
        private readonly Campos.Numerico _vlISs = new Campos.Numerico("VL_ISS", 1);
        private readonly Campos.Numerico _vlIcms = new Campos.Numerico("VL_ICMS", 1);

        public Registro0470(IStoreSef parameterSef) : base("0470")
        {
            _parameterSef = parameterSef;

            AddField();
        }

        /// <summary>
        /// Registers NUM_DOC first and VL_DOC last, in an order unlike the declarations, with
        /// VL_ICMS and VL_ISS just before VL_DOC.
        /// </summary>
        private void AddField()
        {
            this.AddField(_numDoc);
            this.AddField(_ecfFab);
            this.AddField(_ecfCx);
            this.AddField(_dtDoc);
            this.AddField(_cro);
            this.AddField(_crz);
            this.AddField(_codMod);
            this.AddField(_vlIcms);
            this.AddField(_vlISs);
            this.AddField(_vlDoc);
        }

        /// <summary>
        /// No fields are set here, and chaveRegistroSuperior is not read.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }

}
