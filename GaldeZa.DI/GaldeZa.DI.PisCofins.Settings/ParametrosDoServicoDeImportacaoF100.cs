/*
 * Bundles the inputs for an F100 import into one object: the accounting movements, how they are
 * grouped, the PisCofinsF100LcmSetting list and the entity. The constructor stores the given
 * references unchanged, with no copying or null checks. Every property can still be set
 * afterwards.
 */
using System.Collections.Generic;

using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class ParametrosDoServicoDeImportacaoF100
    {
        public ParametrosDoServicoDeImportacaoF100(List<MovimentoContabil> movimentoList, AgrupamentoDoMovimentoContabilEnum agrupamentoDoMovimentoContabilEnum, List<PisCofinsF100LcmSetting> lcmSettingList, Entidade entidade)
        {
            MovimentoList = movimentoList;
            AgrupamentoDoMovimentoContabilEnum = agrupamentoDoMovimentoContabilEnum;
            LcmSettingList = lcmSettingList;
            Entidade = entidade;
        }

        public List<MovimentoContabil> MovimentoList { get; set; }
        public AgrupamentoDoMovimentoContabilEnum AgrupamentoDoMovimentoContabilEnum { get; set; }
        public List<PisCofinsF100LcmSetting> LcmSettingList { get; set; }
        public Entidade Entidade { get; set; }
    }
}
