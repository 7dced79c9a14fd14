/*
 * Writes the item-change lines that follow an item line, through the three-argument Append called
 * by the parent record. For the given establishment it takes the first change list whose
 * EntidadeId matches. It then walks that list's entries for the item's code and fills the previous
 * description, period dates and previous code. A line is written only for entries that carry a
 * previous description or a previous code. The general Append just writes whatever the fields
 * currently hold.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Utils;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0205 : Registro, IRegistroItem
    {
        private readonly IFiscalStore _storeFiscal;
        private readonly Alpha _descricaoAnterior = new Alpha("DESCR_ANT_ITEM", 255, false, false);
        private readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);
        private readonly Alpha _codigoAnterior = new Alpha("COD_ANT_ITEM", 60, false, false);

        public Registro0205(IFiscalStore storeFiscal) : base("0205")
        {
            _storeFiscal = storeFiscal;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_descricaoAnterior);
            AddField<NumericoData>(_dataInicio);
            AddField<NumericoData>(_dataFinal);
            AddField<Alpha>(_codigoAnterior);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            // Only the first list matching the establishment is used. With no match, nothing is
            // written for this item.
            var alteracaoItemPeriodo = _storeFiscal.AlteracaoItemPeriodoList.FirstOrDefault(v => v.EntidadeId == estabelecimento.Codigo);

            if (alteracaoItemPeriodo == null)
            {
                return;
            }
            var alteracoesDescricao = alteracaoItemPeriodo.Items
                                                                .Where(v => v.ItemCode == item.Codigo);
            
            foreach (var alteracaoDescricao in alteracoesDescricao)
            {
                // Entries whose previous description and previous code both equal the item's
                // current ones are skipped.
                if(item.Descricao != alteracaoDescricao.DescricaoAnterior ||
                   item.Codigo != alteracaoDescricao.CodigoAnterior)
                {
                    // A date that falls on the store's DataFinal day is moved back one day,
                    // keeping its time. Example: with DataFinal on the 31st, a change dated the
                    // 31st is written as the 30th. Other dates pass through unchanged.
                    var dataInicial = alteracaoDescricao.DataInicial.Date == _storeFiscal.DataFinal.Date
                        ? alteracaoDescricao.DataInicial.AddDays(-1)
                        : alteracaoDescricao.DataInicial;

                    var dataFinal = alteracaoDescricao.DataFinal.Date == _storeFiscal.DataFinal.Date
                        ? alteracaoDescricao.DataFinal.AddDays(-1)
                        : alteracaoDescricao.DataFinal; 
                    
                    // The previous description is written only when it differs from the entry's
                    // current description; otherwise the field gets an empty string.
                    var descricao = alteracaoDescricao.DescricaoAtual != alteracaoDescricao.DescricaoAnterior
                                        ? alteracaoDescricao.DescricaoAnterior
                                        : string.Empty;
                    _descricaoAnterior.Value = descricao;
                    _dataInicio.Value = dataInicial;
                    _dataFinal.Value = dataFinal;

                    var codigoAnterior = item.Codigo != alteracaoDescricao.CodigoAnterior
                        ? alteracaoDescricao.CodigoAnterior
                        : string.Empty;

                    _codigoAnterior.Value = codigoAnterior;

                    // When both the description and the code come out as empty strings, no line is
                    // written, even though the dates were already set.
                    if(descricao != string.Empty ||
                       codigoAnterior != string.Empty)
                        AppendLine(stringBuilder);
                }
            }
        }
    }
}
