/*
 * Writes one C010 line for each establishment that has Block C movements. Right after each line,
 * it appends every child record for that establishment. The constructor registers the children as
 * sub-records and also keeps its own list, and that list drives the output for each establishment.
 * The IND_ESCRI value comes from the store's C100 generation setting, or from the computed setting
 * when the first one is undefined.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using System.Linq;
using GaldeZa.DI.PisCofins;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC010 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Numerico _indicadorEscrituracao = new Numerico("IND_ESCRI", 1, true, false, 0);
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;

        public RegistroC010(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("C010")
        {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;

            // The children are registered as a new list of IRegistro, while
            // _registroEstabelecimentos keeps the typed list that Append iterates.
            AddRecords(registroEstabelecimentos.ToList<IRegistro>());

            AddFields();
        }

        private void AddFields()
        {
            AddField(_cnpj);
            AddField(_indicadorEscrituracao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var ests = ObterEstabelecimentosComMovimentosDoBlocoC();

            foreach (var est in ests)
            {
                _cnpj.Value = est.Cnpj;

                // The explicit generation indicator takes priority. Only when it is NaoDefinido
                // does the value from IndicadorApuracaoRegistroC100 decide.
                var indMov = _storeContrib.IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.NaoDefinido
                                ? _storeContrib.IndicadorApuracaoRegistroC100
                                : _storeContrib.IndicadorGeracaoRegistroC100;

                // C180_C190_C490 maps to "1", and any other value, including NaoDefinido, maps to
                // "2".
                _indicadorEscrituracao.Value = (indMov == IndicadorGeracaoRegistroC100Enum.C180_C190_C490 ? "1" : "2");

                AppendLine(stringBuilder);

                foreach (var r in _registroEstabelecimentos)
                {
                    // The establishment is passed as chaveRegistroSuperior, so every child
                    // receives the same establishment whose C010 line was just written.
                    r.Append(stringBuilder, est);
                }
            }
        }

        /// <summary>
        /// Keeps only movements with Block C models and groups them by Entidade, giving one
        /// establishment per distinct entity. Each entity is matched on Codigo, and First throws
        /// InvalidOperationException if no establishment has that code. The query is lazy and runs
        /// when Append iterates it.
        /// </summary>
        private IEnumerable<Estabelecimento> ObterEstabelecimentosComMovimentosDoBlocoC()
        {
            return _storeContrib
                        .Movimentos
                        .SomenteModelos(BlocoC.ModelosBlocoC)
                        .GroupBy(c => c.Entidade)
                        .Select(m => _storeContrib
                                        .Estabelecimentos
                                        .First(c => c.Codigo == m.Key));
        }
    }
}
