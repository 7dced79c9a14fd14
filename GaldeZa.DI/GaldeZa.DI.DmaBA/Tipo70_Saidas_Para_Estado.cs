/*
 * Builds the type 70 line from movements in the cfopsSaidasEstado70 CFOP list that pass
 * SomenteSaidasInternas and CstSuspensao. After summing their three ICMS amounts, it adds every
 * matched DocEntry to the shared ParametroDmaBa.OutrasSaidasDentroEstadoParaIgnorar collection.
 * Any consumer of that collection must run after this Append to see the entries.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA {
    public class Tipo70_Saidas_Para_Estado : RegistroDmaBaWithDefaults {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo70_Saidas_Para_Estado() : base("70") {
            AddFields();
        }

        private void AddFields() {
            AddField<NumericoZeroEsquerda>(_valorIcmsBaseCalculo);
            AddField<NumericoZeroEsquerda>(_valorIcmsIsentasNaoTribt);
            AddField<NumericoZeroEsquerda>(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            var itens = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsSaidasEstado70).SomenteSaidasInternas().CstSuspensao().ToList();
            // The early return means nothing is added to the shared collection when no movement
            // matches.
            if (itens.Count == 0) return;
            _valorIcmsBaseCalculo.Value = itens.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = itens.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = itens.Sum(c => c.ValorIcmsOutras);
            
            // DocEntry is added once per matched item, not once per distinct document.
            itens.ForEach(c => ParametroDmaBa.OutrasSaidasDentroEstadoParaIgnorar.Add(c.DocEntry));
            
            AppendLine(stringBuilder);
        }
    }
}
