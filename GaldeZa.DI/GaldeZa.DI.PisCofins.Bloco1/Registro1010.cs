using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GenericsExtentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Acervo;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroFilho> _registrosFilhos;

        #region Campo
        // Todos os campos do Registro 1010 tem preenchimento sujeito interativamente pelo Registro 1011.
        private readonly Alpha _numeroProcesso = new Alpha
        (
            name: "NUM_PROC",
            length: 20,
            isMandatory: false,
            isFixed: true
        );
        private readonly Alpha _identSecaoJudiciaria = new Alpha
        (
            name: "ID_SEC_JUD",
            length: 255,
            isMandatory: false,
            isFixed: true
        );
        private readonly Alpha _identVara = new Alpha
        (
            name: "ID_VARA",
            length: 2,
            isMandatory: false,
            isFixed: true
        );
        private readonly NumericoCodigoIdentificacao _identNaturezaAcao = new NumericoCodigoIdentificacao
        (
            name: "IND_NAT_ACAO",
            length: 2,
            isMandatory: true
        );
        private readonly Alpha _descrDecisaoJudicial = new Alpha
        (
            name: "DESC_DEC_JUD",
            length: 100,
            isMandatory: false,
            isFixed: false
        );
        private readonly NumericoData _dataSentenca = new NumericoData
        (
            name: "DT_SENT_JUD",
            isMandatory: false
        );

        #endregion
        #region Constantes
        private const int  _acaoJudicialExibilidadeSuspensaInicio = 12;
        private const int  _acaoJudicialExibilidadeSuspensaFim = 19;
        #endregion

        public Registro1010(IContribStore storeContrib,  List<IRegistroFilho> registrosFilhos) : base(registroTipo: "1010")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            AddRecords(registros: registrosFilhos.ToList<IRegistro>());
            AddFields();
        }

        private void AddFields()
        {
            //1.2. NUM_PROC - Informar o número do processo
            this.AddField(_numeroProcesso);
            //1.3. ID_SEC_JUD- Informar a secção judiciária
            this.AddField(_identSecaoJudiciaria);
            //1.4. ID_VARA - Informar a Vara
            this.AddField(_identVara);
            //1.5. IND_NAT_ACAO - Identificador da natureza da acao judicial.
            this.AddField(_identNaturezaAcao);
            //1.6. DESC_DEC_JUD- Informa a decisão judicial.
            this.AddField(_descrDecisaoJudicial);
            //1.7. DT_SENT_JUD- Informar a data da sentença da acao judicial
            this.AddField(_dataSentenca);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var processos =_storeContrib.ProcessoReferenciados
                .Where(c => c.TipoProcessoId != OrigemProcessoReferenciadoEnum.Adiministrativo.To<int>())
                .GroupBy(c => c.NumeroProcesso);

            foreach (var processo in processos)
            {
                // 1.2. NUM_PROC - Informar o número do processo
                _numeroProcesso.Value = processo.Key;

                // 1.3. ID_SEC_JUD- Informar a secção judiciária
                _identSecaoJudiciaria.Value = processo.Max(c => c.SecaoJudiciaria);

                // 1.4. ID_VARA - Informar a Vara
                _identVara.Value = processo.Max(c => c.Vara);

                // 1.5. IND_NAT_ACAO - Identificador da natureza da acao judicial.
                _identNaturezaAcao.Value = processo.Max(c => c.AcaojudicialId);
                
                // 1.6. DESC_DEC_JUD- Informa a decisão judicial.
                _descrDecisaoJudicial.Value = processo.Max(c => c.Descricao);

                // 1.7. DT_SENT_JUD- Informar a data da sentença da acao judicial
                _dataSentenca.Value = processo.Max(c => c.DataProcesso);
                AppendLine(stringBuilder);

                int acaoJudicialId = processo.Max(c => c.AcaojudicialId);
                //exibilidade suspensa, pegar da lista HW do estudo que gerou o processo referenciado na apuração
                if (acaoJudicialId >= _acaoJudicialExibilidadeSuspensaInicio 
                    && acaoJudicialId <= _acaoJudicialExibilidadeSuspensaFim)
                {
                    foreach (var registroFilho in _registrosFilhos)
                    {
                        registroFilho.Append(stringBuilder, new List<object> { processo });
                    }
                } 
            }
        }
    }
}
