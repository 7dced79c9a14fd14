/*
 * Writes record 0190, one line per unit of measure for a given establishment. The two-argument
 * Append stores the establishment and then runs the override. The override filters the store's
 * units and writes each one through the shared field objects.
 */
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0190 : Sped.Registro, Sped.IRegistroEstabelecimento
    {
        private readonly IFiscalStore _fiscalStore;
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly Sped.Campos.Alpha _codigo = new Sped.Campos.Alpha("UNID", 6, false, true);
        private readonly Sped.Campos.Alpha _descricao = new Sped.Campos.Alpha("DESCR", 255, false, true);

        public Registro0190(IFiscalStore fiscalStore) : base("0190")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Sped.Campos.Alpha>(_codigo);
            AddField<Sped.Campos.Alpha>(_descricao);
        }

        public void Append(Sped.IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Units are limited to the establishment's code, units with blank codes are dropped,
            // and Distinct removes repeats by the Unidade type's own equality. An empty result
            // writes no line.
            var unidades = _fiscalStore.Unidades.Where(c => c.EstabelecimentoId == _estabelecimento.Codigo).Where(c => !string.IsNullOrWhiteSpace(c.Codigo)).Distinct();
            foreach (var unidade in unidades)
            {
                SetUnidade(unidade);
                AppendLine(stringBuilder);
            }
        }

        private void SetUnidade(Sped.Unidade unidade)
        {
            _codigo.Value = unidade.Codigo;
            _descricao.Value = unidade.Descricao;
        }
    }
}
