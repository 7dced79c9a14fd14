/*
 * Writes C400 lines for the ECF equipment of one establishment. Each line is immediately followed
 * by the lines its child records produce for that equipment. The establishment is set through its
 * overload before the override reads it. The equipment comes from the shared store, not from the
 * parent.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC400 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Children called once per equipment, in list order, right after that equipment's line.
        /// </summary>
        private readonly List<IRegistroEquipamentoEcf> _registroEquipamentoEcfs;
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true, null);
        private readonly Alpha _modeloEquipamento = new Alpha("ECF_MOD", 20, false, true, null);
        private readonly Alpha _numeroSerieFabricante = new Alpha("ECF_FAB", 20, false, true, null);
        /// <summary>
        /// Cash register number, three digits, taken from the equipment's NumeroCaixa.
        /// </summary>
        private readonly Numerico _numeroCaixa = new Numerico("ECF_CX", 3, true, false, 0);

        public RegistroC400(IContribStore storeContrib, List<IRegistroEquipamentoEcf> registroEquipamentoEcfs) : base("C400")
        {
            _storeContrib = storeContrib;
            _registroEquipamentoEcfs = registroEquipamentoEcfs;

            AddRecords(_registroEquipamentoEcfs.ToList<IRegistro>());
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_modeloEquipamento);
            AddField(_numeroSerieFabricante);
            AddField(_numeroCaixa);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A null equipment list means no C400 lines and no child lines for this establishment.
            if (_storeContrib.EquipamentosEcfs == null)
                return;

            // Compares EstabelecimentoId with the establishment's Codigo, so equipment of other
            // establishments is skipped.
            foreach (var equipamento in _storeContrib.EquipamentosEcfs
                .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo))
            {
                SetEquipamento(equipamento);
                AppendLine(stringBuilder);

                // Runs inside the loop so each equipment's subordinate lines sit directly under
                // its own C400 line.
                foreach (var registroEquipamentoEcf in _registroEquipamentoEcfs)
                {
                    registroEquipamentoEcf.Append(stringBuilder, equipamento);
                }
            }
        }

        /// <summary>
        /// Overwrites all four fields, since the same field objects serve every equipment line.
        /// </summary>
        private void SetEquipamento(EquipamentoEcf equipamento)
        {
            _codigoModelo.Value = equipamento.ModeloDocumento;
            _modeloEquipamento.Value = equipamento.ModeloEquipamento;
            _numeroSerieFabricante.Value = equipamento.NumeroSerie;
            _numeroCaixa.Value = equipamento.NumeroCaixa;
        }
        
    }
    
}
