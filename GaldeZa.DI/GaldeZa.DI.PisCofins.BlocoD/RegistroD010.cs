/*
 * Writes one D010 line carrying the CNPJ of each establishment that has block D movements. After
 * each line, every per-establishment child record writes that establishment's data.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Regs;
using TaxOne.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    // ---------------------------------------------------------------------
    // D010	CNPJ DO ESTABELECIMENTO
    // ---------------------------------------------------------------------
    public class RegistroD010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        /// <summary>
        /// A single field object is reused for every establishment, and its value is overwritten
        /// before each line.
        /// </summary>
        private readonly Campos.NumericoCodigoIdentificacao _cnpj = new Campos.NumericoCodigoIdentificacao("CNPJ", 14, true);

        public RegistroD010(
            IContribStore storeContrib,
            List<IRegistroEstabelecimento> registroEstabelecimentos
        ) : base("D010")
        {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;
            registroEstabelecimentos.ForEach(c => Registros.Add(c));
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // For example, movements with Entidade 1, 1 and 2 form two groups, so two D010 lines
            // are written, each followed by the children for that establishment.
            foreach (var estab in ObterEstabelecimentosComMovimentosDoBlocoD())
            {
                _cnpj.Value = estab.Cnpj;
                AppendLine(stringBuilder);

                foreach (var registro in _registroEstabelecimentos)
                    registro.Append(stringBuilder, estab);
            }
        }

        private IEnumerable<Sped.Models.Estabelecimento> ObterEstabelecimentosComMovimentosDoBlocoD()
        {
            // Grouping by Entidade yields one entry per establishment, however many movements it
            // has. First throws InvalidOperationException when an Entidade matches no
            // establishment Codigo.
            return _storeContrib.Movimentos.SomenteModelos(BlocoD.modelosBlocoD)
                .GroupBy(c => c.Entidade).Select(m =>
                    _storeContrib.Estabelecimentos.First(c => c.Codigo == m.Key));
        }
    }
}
