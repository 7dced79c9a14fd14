/*
 * Writes record 1020 lines, one for each distinct administrative process among the store's
 * referenced processes, filling the process number, action nature and decision date fields for
 * each line. Any establishment records given to the constructor are copied into Registros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    // REGISTRO_LINHA_SISTEMA - 1020
    public class Registro1020 : Registro
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Registro1001 passes an empty list, so in that path Registros receives nothing from it.
        /// </summary>
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false);

        private readonly NumericoCodigoIdentificacao _identNaturezaAcao =
           new NumericoCodigoIdentificacao("IND_NAT_ACAO", 2, true);

        private readonly NumericoData _dataDespacho = new NumericoData("DT_DEC_ADM", true);



        public Registro1020(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("1020")
        {
            _storeContrib = storeContrib;

            _registroEstabelecimentos = registroEstabelecimentos;
            // Each establishment record is added to the inherited Registros collection as the
            // record is built.
            _registroEstabelecimentos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

    

        private void AddiFields()
        {
            AddField(_numeroProcesso);
            AddField(_identNaturezaAcao);
            AddField(_dataDespacho);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {


            // Only processes whose TipoProcessoId equals the integer of the administrative enum
            // member are kept; grouping by number, action and date folds duplicates, so two
            // entries with the same triple give one line, while the same number with two dates
            // gives two.
            var agrupador = _storeContrib.ProcessoReferenciados.
                Where(c => c.TipoProcessoId == OrigemProcessoReferenciadoEnum.Adiministrativo.To<int>()).
                GroupBy(c => new { c.NumeroProcesso, c.AcaoAdiministrativaId, c.DataProcesso });


            foreach (var item in agrupador)
            {
                // The three fields are overwritten on each pass before AppendLine, so each line
                // carries only the values of the current group.
                _numeroProcesso.Value = item.Key.NumeroProcesso;
                _identNaturezaAcao.Value = item.Key.AcaoAdiministrativaId;
                _dataDespacho.Value = item.Key.DataProcesso;
                AppendLine(stringBuilder);

            }

        }
    }
}
