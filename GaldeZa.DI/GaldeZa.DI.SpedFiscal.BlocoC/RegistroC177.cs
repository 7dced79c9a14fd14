/*
 * Writes one C177 line for each movement that survives two filters: SomenteModelos with the models
 * in ModelosC177ComplementoItem, then SomenteComCodigoInfAdicional. Each line carries that
 * movement's CodigoInfAdicional in the single registered field. The params overload writes
 * nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC177 : Registro, IRegistroMovimentoFilho
    {
        public RegistroC177()
            : base("C177")
        {
            AddFields();
        }

        private readonly Alpha _codInfItem = new Alpha("COD_INF_ITEM", 8);

        /// <summary>
        /// This array is public and static, so it is shared by every instance. Changing its
        /// contents changes which document models produce C177 lines.
        /// </summary>
        public static readonly string[] ModelosC177ComplementoItem = { "01", "55" };

        private void AddFields()
        {
            AddField(_codInfItem);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            foreach (var mov in movimentos.SomenteModelos(ModelosC177ComplementoItem).SomenteComCodigoInfAdicional())
            {
                _codInfItem.Value = mov.CodigoInfAdicional;
                AppendLine(stringBuilder);
            }
        }
    }
}
