/*
 * Builds the nature-of-operation auxiliary table. It keeps only the natures registered for the
 * apuracao's entity that at least one movement uses. That movement must be dated inside the period
 * and must not be of an ignored service model. Each kept nature becomes one row dated with the
 * period's final date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.IN86.Infra {
    public class CargaTabelaNaturezaOperacao : ICargaTabelaNaturezaOperacao {
        private readonly IN86Apuracao _iN86Apuracao;
        private readonly ICargaDeDados _cargaDeDados;
        private readonly INaturezaRepository _naturezaRepository;

        public CargaTabelaNaturezaOperacao(IN86Apuracao iN86Apuracao, ICargaDeDados cargaDeDados = null) {
            _iN86Apuracao = iN86Apuracao;
            // A loader built here shares the apuracao, so the movement dates and the period bounds
            // used in the filter come from the same object.
            _cargaDeDados = cargaDeDados ?? new CargaDeDados(iN86Apuracao);
            _naturezaRepository = new NaturezaRepository();
        }

        /// <summary>
        /// Evaluated lazily on enumeration. AsEnumerable makes the following Where run as LINQ to
        /// Objects. For each nature, Any scans the movements until the first match, so cost grows
        /// with natures times movements. The date check includes both DataInicial and DataFinal.
        /// </summary>
        public IEnumerable<Arquivo_4_9_4_TabelaNaturezaOperacao> ObterTabelasNaturezaOperacao() {
            var naturezas = _naturezaRepository
                .GetAll(new[] { _iN86Apuracao.EntidadeId })
                .AsEnumerable()
                .Where(c => _cargaDeDados
                    .Movimentos
                    .Any(m => c.Codigo == m.Utilizacao
                                && m.DocDate >= _iN86Apuracao.DataInicial
                                && m.DocDate <= _iN86Apuracao.DataFinal
                                && !GaldeZa.DI.IN86.Dominio.IN86Extension.ModelosServicoIgnorados.Contains(m.Model)));

            // The explicit Natureza type in the foreach casts each element of the filtered
            // sequence.
            foreach (Natureza item in naturezas) {
                yield return new Arquivo_4_9_4_TabelaNaturezaOperacao() {
                    DataDeAtualizacao = _iN86Apuracao.DataFinal,
                    CodigoNaturezaDaOperacao = item.Codigo.ToString(),
                    Descricao = item.Descricao
                };
            }
        }
    }
}
