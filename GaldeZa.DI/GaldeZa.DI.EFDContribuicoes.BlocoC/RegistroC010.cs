/*
 * Writes the C010 record of Bloco C once for each establishment that has movements in the Bloco C
 * models, each followed by the child records for that establishment. The constructor derives the
 * IND_ESCRI value from the store's C100 indicators and builds the child list. Append picks the
 * establishments, then writes each one's block into a private builder, either serially or through
 * ProgressoParalelo. A static lock guards the shared CNPJ field, the shared count dictionary and
 * the caller's builder. Per-key line counts from every child are summed into one dictionary that
 * GetCountSum returns.
 */
using System.Collections.Generic;
using System.Text;
using GaldeZa.DI.NRE.Integracao.Models.Records;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using System.Linq;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC010 : Registro
    {
        /// <summary>
        /// Static, so every RegistroC010 instance serialises on this one lock, not only the
        /// establishments of a single Append call.
        /// </summary>
        private static readonly object Locker = new object();
        private static readonly ILog hys = LogFactory.GetLog<RegistroC010>();
        
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// One field object is reused for every establishment; its value is overwritten before each
        /// C010 line, which is why setting it and writing the line share a lock.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Numerico _indicadorEscrituracao = new Numerico("IND_ESCRI", 1, true);
        /// <summary>
        /// Maps a record code to its total line count, summed over all establishments, plus the
        /// C010 entry added at the end of Append.
        /// </summary>
        private readonly Dictionary<string, long> _contagensDeRegistros = new Dictionary<string, long>();
        

        public RegistroC010(IContribStore storeContrib) : base("C010")
        {
            _storeContrib = storeContrib;

            // The generation indicator wins unless it is Nenhum; only then is the apuração
            // indicator used.
            var indicadorC100 = _storeContrib.IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.Nenhum
                ? _storeContrib.IndicadorApuracaoRegistroC100
                : _storeContrib.IndicadorGeracaoRegistroC100;
           
            // Only C180_C190_C490 gives "1"; any other resolved value, Nenhum included, gives "2".
            _indicadorEscrituracao.Value = indicadorC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490 ? "1" : "2";
            AddFields();
            Registros = FilhosDoC010();
        }

        private void AddFields()
        {
            AddField(_cnpj);
            AddField(_indicadorEscrituracao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // GroupBy followed by Key yields each Entidade code once, counting only movements
            // whose model is in BlocoC.ModelosBlocoC.
            var codigosDosEstabelcimentos = _storeContrib.Movimentos
                .SomenteModelos(BlocoC.ModelosBlocoC)
                .GroupBy(c => c.Entidade)
                .Select(x => x.Key).ToArray();

            // Establishments with no movement in those models are skipped, so they get no C010
            // line at all.
            var movimentosFiltrados = _storeContrib.Estabelecimentos
                .Where(x => codigosDosEstabelcimentos.Contains(x.Codigo)).OrderBy(x=>x.Codigo).ToList();
            


            // In the serial branch, blocks are written in ascending Codigo order; when the calls
            // run concurrently, block order follows which task takes the second lock first, though
            // each block stays whole.
            if (_storeContrib.Entidade.NaoExecutarGeracaoDosBlocosEmParalelo)
                movimentosFiltrados.ForEach(x => { EscriturarRegistros(ref stringBuilder, x); });
            else
                movimentosFiltrados.ProgressoParalelo(x => { EscriturarRegistros(ref stringBuilder, x); }, true);
            // Dictionary.Add throws if the key is already present, so a second Append on the same
            // instance fails here.
            _contagensDeRegistros.Add(NumeroRegistro, Count);
        }

        private void EscriturarRegistros(ref IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // Lines are first collected in a private builder so that one establishment's records
            // are never interleaved with another's in the shared output.
            var stringBuilderLocal = new StringBuilderSped(new StringBuilder());

            lock (Locker)
            {
                hys.Info(string.Format("[{0}] Entidade {1} ", _registro.Value, estabelecimento.Codigo));
                _cnpj.Value = _storeContrib.ObterCnpjDaEntidade(estabelecimento.Cnpj);
                AppendLine(stringBuilderLocal);
            }


            // A fresh child tree is built for every establishment, so concurrent calls do not
            // share child record state or counts.
            var registros = FilhosDoC010();
            foreach (var reg in registros)
            {
                // The establishment is passed as the parent key, so each child writes only the
                // data of this establishment.
                reg.Append(stringBuilderLocal, estabelecimento);
            }

            // Sums the counts each child reports per record code; for example, if the C100 child
            // reports C170 = 3 and the C180 child reports C181 = 2, the result holds C170 = 3 and
            // C181 = 2, and equal keys from two children would be added together.
            var splitRegistrosInModels = registros
                .SelectMany(x => x.GetCountSum())
                .GroupBy(x => x.Key)
                .OrderBy(x => x.Key)
                .ToDictionary(x => x.Key, d => d.Sum(x => x.Value));

            lock (Locker)
            {
                foreach (var item in splitRegistrosInModels)
                {
                    // Adds this establishment's totals to what earlier establishments stored,
                    // creating the key on its first appearance.
                    if (_contagensDeRegistros.TryGetValue(item.Key, out var valueSum))
                        _contagensDeRegistros[item.Key] = valueSum + item.Value;
                    else
                        _contagensDeRegistros.Add(item.Key, item.Value);
                }
                // Appended under the same lock as the count merge, so output and counts are
                // updated together.
                stringBuilder.Append(stringBuilderLocal);
            }
        }

        /// <summary>
        /// Returns the live dictionary, so later merges show up in what a caller already holds.
        /// </summary>
        public override Dictionary<string, long> GetCountSum()
        {
            return _contagensDeRegistros;
        }

        /// <summary>
        /// The list order is the output order of the children; with only the C180_C190_C490 option
        /// set it is C180, C190, C380, C395, C490, C500, C600, C860.
        /// </summary>
        private List<IRegistro> FilhosDoC010()
        {
            var result = new List<IRegistro>();
            // The same check decides C400 further down, so C100 and C400 always appear together.
            if (_storeContrib.IsGenerateC100_C170_C400())
                result.Add(this.GetRegistroC100());
            if (_storeContrib.IsGenerateC180_C190_C490())
            {
                result.Add(GetRegistroC180());
                result.Add(GetRegistroC190());
            }
            result.Add(GetRegistroC380());
            result.Add(GetRegistroC395());
            if (_storeContrib.IsGenerateC100_C170_C400())
                result.Add(GetRegistroC400());
            if (_storeContrib.IsGenerateC180_C190_C490())
                result.Add(GetRegistroC490());
            result.Add(GetRegistroC500());
            result.Add(GetRegistroC600());
            result.Add(GetRegistroC860());

            return result;
        }

        private IRegistro GetRegistroC860()
        {
            var registrosC860 = new List<IRegistro>
            {
                new RegistroC870(_storeContrib)
            };
            var regRegistroC860 = new RegistroC860(_storeContrib) { Registros = registrosC860 };

            return regRegistroC860;
        }


        private IRegistro GetRegistroC600()
        {
            var registrosC600 = new List<IRegistro>
            {
                new RegistroC601(_storeContrib),
                new RegistroC605(),
                new RegistroC609()
            };
            var regRegistroC600 = new RegistroC600(_storeContrib) { Registros = registrosC600 };

            return regRegistroC600;
        }

        private IRegistro GetRegistroC500()
        {
            var registrosC500 = new List<IRegistro>
            {
                new RegistroC501(_storeContrib),
                new RegistroC505(_storeContrib),
                new RegistroC509(),
            };
            var regRegistroC500 = new RegistroC500(_storeContrib) { Registros = registrosC500 };

            return regRegistroC500;
        }

        private IRegistro GetRegistroC490()
        {
            var registrosC490 = new List<IRegistro>
            {
                new RegistroC491(_storeContrib),
                new RegistroC495(),
                new RegistroC499()
            };

            var regRegistroC490 = new RegistroC490(_storeContrib) { Registros = registrosC490 };
            return regRegistroC490;
        }

        /// <summary>
        /// Builds a three-level tree: C400 holds C405 and C489, and C405 in turn holds C481 and
        /// C485.
        /// </summary>
        private IRegistro GetRegistroC400()
        {
            var registrosC401 = new List<IRegistro>
            {
                new RegistroC481(_storeContrib),
                new RegistroC485(_storeContrib)
            };
            var registrosC405 = new RegistroC405(_storeContrib) { Registros = registrosC401 };
            var registrosC400 = new List<IRegistro>
            {
                registrosC405,
                new RegistroC489()
            };
            var regRegistroC400 = new RegistroC400(_storeContrib) { Registros = registrosC400 };

            return regRegistroC400;
        }

        private IRegistro GetRegistroC395()
        {
            var registrosC395 = new List<IRegistro>
            {
                new RegistroC396(_storeContrib)
            };
            var regRegistroC395 = new RegistroC395(_storeContrib) { Registros = registrosC395 };
            return regRegistroC395;
        }

        private IRegistro GetRegistroC100()
        {
            var registrosC100 = new List<IRegistro>
            {
                new RegistroC110(_storeContrib),
                new RegistroC111(_storeContrib),
                new RegistroC120(),
                new RegistroC170(_storeContrib),
                new RegistroC175(_storeContrib),

            };
            var regRegistroC100 = new RegistroC100(_storeContrib) { Registros = registrosC100 };
            return regRegistroC100;
        }

        private IRegistro GetRegistroC180()
        {
            var registrosC180 = new List<IRegistro>
            {
                new RegistroC181(_storeContrib),
                new RegistroC185(),
                new RegistroC188(_storeContrib),
            };

            var regRegistroC180 = new RegistroC180(_storeContrib) { Registros = registrosC180 };
            return regRegistroC180;
        }

        private IRegistro GetRegistroC190()
        {
            var registrosC190 = new List<IRegistro>
            {
                new RegistroC191(),
                new RegistroC195(),
                new RegistroC198(_storeContrib),
                new RegistroC199()
            };

            var regRegistroC190 = new RegistroC190(_storeContrib) { Registros = registrosC190 };
            return regRegistroC190;
        }

        /// <summary>
        /// C380 carries C381 and C385 and, like C395, C500, C600 and C860, is added for every
        /// establishment regardless of the indicators.
        /// </summary>
        private IRegistro GetRegistroC380()
        {
            var registrosC380 = new List<IRegistro>
            {
                new RegistroC381(_storeContrib),
                new RegistroC385()
            };
            var regRegistroC380 = new RegistroC380(_storeContrib){
                Registros = registrosC380
            };
            return regRegistroC380;
        }
    }
}
