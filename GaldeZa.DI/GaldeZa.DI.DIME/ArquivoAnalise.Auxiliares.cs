/*
 * Helpers for the DIME analysis file. They add up ICMS adjustment movement values in Santa
 * Catarina for a list of SEFAZ codes, fill in a default due date, and turn a movement's
 * municipality name into its DIME code. They also build a time-stamped output path. All lookups
 * read the collections already held in _dimeStore.
 */
using System;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIME
{
    public partial class ArquivoAnalise
    {

        /// <summary>
        /// Adds up BuscaAjustesPorCodigoSefaz for each code in the same group, so an empty array
        /// gives 0 and a repeated code is counted again.
        /// </summary>
        private decimal ObterAjustesDosSefaz(string[] codigoSefazDiferencialAtivoPermanente, string grupo)
        {
            var valorTotal = 0m;

            foreach (var codigo in codigoSefazDiferencialAtivoPermanente)
            {
                valorTotal += BuscaAjustesPorCodigoSefaz(codigo, grupo);
            }

            return valorTotal;
        }

        private decimal BuscaAjustesPorCodigoSefaz(string codigoSefaz, string GrupoApuracao)
        {
            var estadoSantaCatarina = "SC";
            // Inner joins drop any movement with no matching tax, adjustment or SC/UF row, and a
            // query with no matches sums to 0. Only Valor is used from the projection.
            return (from ajm in this._dimeStore.AjusteDaApuracaoMov
                    join i in this._dimeStore.Impostos on ajm.Imposto equals i.ID
                    join aj in this._dimeStore.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                    join ajUf in this._dimeStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                    where
                        aj.Grupo == GrupoApuracao &&
                        i.Tipo == (int) Impostos.ImpostoTipoEnum.CodigoImpostoIcms &&
                        ajUf.UF == estadoSantaCatarina &&
                        ajUf.SefazID == codigoSefaz
                    select new
                    {
                        ajm.ID,
                        Sefaz = ajUf.Sefaz,
                        ajm.Complemento,
                        Valor = ajm.Valor,
                        ajm.NumeroDocumento,
                        ajm.NumeroDeclaracao
                    }).Select(c => c.Valor).Sum();
        }

        public DateTime ObterDataPadraoFundoSocialEFumdes(DateTime dataVencimento)
        {
            // A MinValue date counts as unset. The default is day 20 of the month after DataFinal,
            // for example DataFinal 31/03 gives 20/04.
            if (dataVencimento.Date == DateTime.MinValue)
            {
                var dataFinal = _dimeStore.DimeScSetting.DataFinal.AddMonths(1);
                return new DateTime(dataFinal.Year, dataFinal.Month, 20);
            }
            return dataVencimento;
        }

        private string ObterCodigoMunicipio(Movimento movimento)
        {
            // Both names have spaces removed, are upper-cased and pass through RemoverAcentos
            // before comparing. The first match wins, and no match gives an empty string.
            var codigoMunicipioDime =
                _dimeStore.CodigoMunicipioDimes.FirstOrDefault(
                    x =>
                        x.NomeMunicipio.Replace(" ", "").ToUpper()
                            .RemoverAcentos()
                            .Equals(movimento.Municipio.Replace(" ", "").ToUpper().RemoverAcentos()));
            
            if (codigoMunicipioDime == null)
            {
                return string.Empty;
            }

            return codigoMunicipioDime.CodMunicipioDime;
        }

        private string GetFileName(string folder, Entidade entidade)
        {
            var dataAtual = DataBaseAdapter.GetServerDate();

            // "yyy" still prints the full four-digit year. "hh" is a 12-hour clock with no AM/PM
            // marker.
            return folder + "\\" + "DIME_Analise_" + dataAtual.ToString("dd-MM-yyy") + "_" + dataAtual.ToString("hh") + "h" + dataAtual.ToString("mm") + "m" + dataAtual.ToString("ss") + "s.txt";
        }

    }
}
