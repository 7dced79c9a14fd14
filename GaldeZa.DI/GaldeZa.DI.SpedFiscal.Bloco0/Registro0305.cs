/*
 * Writes the usage line that follows an asset line. The general Append reads the parent's asset ID
 * from its first key and writes one line from the matching CiapBens entry, filling defaults for
 * empty text fields. When no asset matches, it writes a line from the first item of the store's
 * block G period instead. Field objects keep their values between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0305 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codCentroCusto = new Alpha("COD_CCUS", 60);
        private readonly Alpha _descFuncao = new Alpha("FUNC", 255);
        private readonly Numerico _vidaUtil = new Numerico("VIDA_UTIL", 3, false, false, 0);
        private List<Movimento> _movimentos;

        public Registro0305(IFiscalStore fiscalStore) : base("0305")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_codCentroCusto);
            AddField<Alpha>(_descFuncao);
            AddField<Numerico>(_vidaUtil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key goes through ToString and To<int>, so it must be present and non-null,
            // or ToString throws.
            var ciapBemId = (chaveRegistroSuperior.FirstOrDefault().ToString()).To<int>();
            // At most one line per call: the first matching asset writes its line and returns.
            foreach (var ciapBem in _fiscalStore.CiapBens.Where(c => c.ID == ciapBemId))
            {
                // An empty cost center is written as "X". An empty function is written as "USO
                // PRODUTIVO"; otherwise the function is trimmed on both ends.
                _codCentroCusto.Value = string.IsNullOrEmpty(ciapBem.CentroCusto) ? "X" : ciapBem.CentroCusto;
                _descFuncao.Value = string.IsNullOrEmpty(ciapBem.FuncaoBem) ? "USO PRODUTIVO" :
                    ciapBem.FuncaoBem.TrimStart().TrimEnd();
                _vidaUtil.Value = ciapBem.VidaUtilBem;
                AppendLine(stringBuilder);
                return;
            }
            // With no block G items, all three fields become null and a line is still written.
            var item = _fiscalStore.BlocoGPeriodo.Items.FirstOrDefault();
            _codCentroCusto.Value = item?.CentroCustoCodigo;
            _descFuncao.Value = item?.DescricaoFuncaoBem;
            _vidaUtil.Value = item?.VidaUtilMeses;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Stores the list and writes a line with the values the fields already hold; none of them
        /// are set here.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            
            _movimentos = movimentos;
            AppendLine(stringBuilder);
        }
    }
}
