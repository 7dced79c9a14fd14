/*
 * Writes one C400 line per ECF equipment belonging to the first establishment in the parent key,
 * matching EstabelecimentoId against the establishment's Codigo. After each line, that equipment
 * is passed to the child records so their lines follow it.
 */
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC400 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: true);
        private readonly Alpha _modeloEquipamento = new Alpha("ECF_MOD", 20, isMandatory: true);
        private readonly Alpha _numeroSerieFabricante = new Alpha("ECF_FAB", 20, isMandatory: true);
        private readonly Numerico _numeroCaixa = new Numerico("ECF_CX", 3, isMandatory: true);

        public RegistroC400(IContribStore storeContrib)
            : base("C400")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_modeloEquipamento);
            AddField(_numeroSerieFabricante);
            AddField(_numeroCaixa);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no equipment list, or an empty one, nothing is written and no child record is
            // called.
            if (_storeContrib.EquipamentosEcfs is null || !_storeContrib.EquipamentosEcfs.Any())
                return;

            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            // An establishment with no matching equipment also writes nothing.
            foreach (var equipamentoEcf in _storeContrib.EquipamentosEcfs.Where(c => c.EstabelecimentoId == estabelecimento.Codigo))
            {
                _codigoModelo.Value = equipamentoEcf.ModeloDocumento;
                _modeloEquipamento.Value = equipamentoEcf.ModeloEquipamento;
                _numeroSerieFabricante.Value = equipamentoEcf.NumeroSerie;
                _numeroCaixa.Value = equipamentoEcf.NumeroCaixa;

                AppendLine(stringBuilder);

                // Children receive the equipment itself as their key, and RegistroC405 reads it
                // back with PrimeiroEquipamentoEcf to select its reductions.
                foreach (var registro in Registros)
                    registro.Append(stringBuilder, equipamentoEcf);
            }
        }
    }
}
