/*
 * Writes one line for record "05", built from twenty-four fields: eight numeric stock values
 * (initial and final, four categories each), eight justification fields and eight description
 * fields. The constructor registers the fields in a fixed sequence. Append then sets every field
 * to null and emits the line. The shown code never reads ParametroGiaMs or chaveRegistroSuperior,
 * so the line's content does not depend on the store.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    /// <summary>
    /// REGISTRO 05: ESTOQUES
    /// </summary>
    public class Estoque : RegistroGiaMs
    {
        /// <summary>
        /// All eight value fields use the same constructor arguments (13, true, true, 2) and differ
        /// only by name, so a change to one layout argument must be repeated on the other seven to
        /// keep the columns consistent.
        /// </summary>
        private readonly NumericoGiaMs _valorEstoqueInicialTributadas = new NumericoGiaMs("Gia_ValorEstoqueInicialTributadas", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueIniciaIsentas = new NumericoGiaMs("Gia_ValorEstoqueInicialIsentas", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueInicialOutras = new NumericoGiaMs("Gia_ValorEstoqueInicialOutras", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueInicialSubstTrib = new NumericoGiaMs("Gia_ValorEstoqueInicialSubstTrib", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueFinalTributadas = new NumericoGiaMs("Gia_ValorEstoqueFinalTributadas", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueFinalIsentas = new NumericoGiaMs("Gia_ValorEstoqueFinalIsentas", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueFinalOutras = new NumericoGiaMs("Gia_ValorEstoqueFinalOutras", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueFinalSubstTrib = new NumericoGiaMs("Gia_ValorEstoqueFinalSubstTrib", 13, true, true, 2);

        /// <summary>
        /// The justification fields mirror the value fields one to one, in the same initial/final
        /// and category order (tributadas, isentas, outras, substTrib), each built with 30.
        /// </summary>
        private readonly AlphaGiaMs _justEstoqueInicialTributadas = new AlphaGiaMs("Gia_JustEstoqueInicialTributadas", 30);
        private readonly AlphaGiaMs _justEstoqueInicialIsentas = new AlphaGiaMs("GiaJustEstoqueInicialIsentas", 30);
        private readonly AlphaGiaMs _justEstoqueInicialOutras = new AlphaGiaMs("Gia_JustEstoqueInicialOutras", 30);
        private readonly AlphaGiaMs _justEstoqueInicialSubstTrib = new AlphaGiaMs("Gia_JustEstoqueInicialSubstTrib", 30);
        private readonly AlphaGiaMs _justEstoqueFinalTributadas = new AlphaGiaMs("Gia_JustEstoqueInicialTributadas", 30);
        private readonly AlphaGiaMs _justEstoqueFinalIsentas = new AlphaGiaMs("GiaJustEstoqueInicialIsentas", 30);
        private readonly AlphaGiaMs _justEstoqueFinalOutras = new AlphaGiaMs("Gia_JustEstoqueInicialOutras", 30);
        private readonly AlphaGiaMs _justEstoqueFinalSubstTrib = new AlphaGiaMs("Gia_JustEstoqueInicialSubstTrib", 30);


        /// <summary>
        /// The description fields follow the same pairing and order as the value and justification
        /// fields above.
        /// </summary>
        private readonly AlphaGiaMs _descJustInicialTributadas = new AlphaGiaMs("Gia_DescJustInicialTributadas", 30);
        private readonly AlphaGiaMs _descJustInicialIsentas = new AlphaGiaMs("Gia_DescJustInicialIsentas", 30);
        private readonly AlphaGiaMs _descJustInicialOutras = new AlphaGiaMs("Gia_DescJustInicialOutras", 30);
        private readonly AlphaGiaMs _descJustInicialSubstTrib = new AlphaGiaMs("Gia_DescJustInicialSubstTrib", 30);
        private readonly AlphaGiaMs _descJustFinalTributadas = new AlphaGiaMs("Gia_DescJustFinalTributadas", 30);
        private readonly AlphaGiaMs _descJustFinalIsentas = new AlphaGiaMs("Gia_DescJustFinalIsentas", 30);
        private readonly AlphaGiaMs _descJustFinalOutras = new AlphaGiaMs("Gia_DescJustFinalOutras", 30);
        private readonly AlphaGiaMs _descJustFinalSubstTrib = new AlphaGiaMs("Gia_DescJustFinalSubstTrib", 30);

        /// <summary>
        /// "05" goes to the base record as its code. AddFields runs here so that all fields are
        /// registered before any Append writes the line.
        /// </summary>
        public Estoque() : base("05")
        {
            AddFields();
        }

        /// <summary>
        /// The fields are registered grouped by kind, not by category: first all eight values, then
        /// all eight justifications, then all eight descriptions. Moving a call changes the field
        /// order the base record receives.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_valorEstoqueInicialTributadas);
            this.AddField(_valorEstoqueIniciaIsentas);
            this.AddField(_valorEstoqueInicialOutras);
            this.AddField(_valorEstoqueInicialSubstTrib);
            this.AddField(_valorEstoqueFinalTributadas);
            this.AddField(_valorEstoqueFinalIsentas);
            this.AddField(_valorEstoqueFinalOutras);
            this.AddField(_valorEstoqueFinalSubstTrib);

            this.AddField(_justEstoqueInicialTributadas);
            this.AddField(_justEstoqueInicialIsentas);
            this.AddField(_justEstoqueInicialOutras);
            this.AddField(_justEstoqueInicialSubstTrib);
            this.AddField(_justEstoqueFinalTributadas);
            this.AddField(_justEstoqueFinalIsentas);
            this.AddField(_justEstoqueFinalOutras);
            this.AddField(_justEstoqueFinalSubstTrib);

            this.AddField(_descJustInicialTributadas);
            this.AddField(_descJustInicialIsentas);
            this.AddField(_descJustInicialOutras);
            this.AddField(_descJustInicialSubstTrib);
            this.AddField(_descJustFinalTributadas);
            this.AddField(_descJustFinalIsentas);
            this.AddField(_descJustFinalOutras);
            this.AddField(_descJustFinalSubstTrib);

        }

        /// <summary>
        /// Every field is reset before each write, so a value set by earlier code cannot carry over
        /// into a later line. The parent key arguments are accepted to match the override but are
        /// not used.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _valorEstoqueInicialTributadas.Value = null;
            _valorEstoqueIniciaIsentas.Value = null;
            _valorEstoqueInicialOutras.Value = null;
            _valorEstoqueInicialSubstTrib.Value = null;
            _valorEstoqueFinalTributadas.Value = null;
            _valorEstoqueFinalIsentas.Value = null;
            _valorEstoqueFinalOutras.Value = null;
            _valorEstoqueFinalSubstTrib.Value = null;

            _justEstoqueInicialTributadas.Value = null;
            _justEstoqueInicialIsentas.Value = null;
            _justEstoqueInicialOutras.Value = null;
            _justEstoqueInicialSubstTrib.Value = null;
            _justEstoqueFinalTributadas.Value = null;
            _justEstoqueFinalIsentas.Value = null;
            _justEstoqueFinalOutras.Value = null;
            _justEstoqueFinalSubstTrib.Value = null;

            _descJustInicialTributadas.Value = null;
            _descJustInicialIsentas.Value = null;
            _descJustInicialOutras.Value = null;
            _descJustInicialSubstTrib.Value = null;
            _descJustFinalTributadas.Value = null;
            _descJustFinalIsentas.Value = null;
            _descJustFinalOutras.Value = null;
            _descJustFinalSubstTrib.Value = null;


            // AppendLine uses the field values as they stand, so the null resets above must come
            // before it.
            AppendLine(stringBuilder);
        }
    }
}
