/*
 * Writes one 0035 line per entity returned by GetEntidades, reusing the same three field objects
 * for each line. Which entities are listed depends on the store's IndicadorNatureza. For an SCP it
 * is the reporting entity itself; for a company or cooperative taking part in one, it is the
 * linked SCP entities. For any other nature the list is empty, and Append writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0035 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly Numerico _identificacaoScp = new Numerico("COD_SCP", 14, true);
        private readonly Alpha _descricaoScp = new Alpha("DESC_SCP", 255);
        private readonly Alpha _informacaoComplementar = new Alpha("INF_COMP", 255);

        public Registro0035(IContribStore storeContrib) : base("0035")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_identificacaoScp);
            this.AddField(_descricaoScp);
            this.AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (Entidade entidade in GetEntidades())
            {
                // COD_SCP takes the CNPJ when it is present and falls back to the CPF otherwise;
                // either value goes through OnlyNumbers first.
                _identificacaoScp.Value = string.IsNullOrEmpty(entidade.CNPJ) ? entidade.CPF.OnlyNumbers() : entidade.CNPJ.OnlyNumbers();
                _descricaoScp.Value = entidade.RazaoSocial;
                // INF_COMP is always written empty.
                _informacaoComplementar.Value = string.Empty;

                this.AppendLine(stringBuilder);
            }
        }

        private List<Entidade> GetEntidades()
        {
            List<Entidade> entidades = new List<Entidade>();
            if (_storeContrib.IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
            {
                // The entity is loaded by key and added only when GetByKey returns true, so a
                // missing record produces no line.
                Entidade entidade = DBGaldeZa.CreateObject<Entidade>();
                entidade.ID = _storeContrib.EntidadeId;
                if (entidade.GetByKey()) entidades.Add(entidade);
            }
            else if(_storeContrib.IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmpresarialParticipanteSPC ||
                    _storeContrib.IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeCooperativaParticipanteSPC)
            {
                // Every SCP row whose EntidadeOstensiva equals the current entity id is loaded.
                // SCPs whose GetEntidade returns null are dropped.
                var sociedadeEmContasDeParticipacao = DBGaldeZa.GetAll<SociedadeEmContaDeParticipacao>(new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.EntidadeOstensiva, _storeContrib.EntidadeId));
                entidades.AddRange(sociedadeEmContasDeParticipacao.Select(scp => scp.GetEntidade()).Where(entidade => entidade != null));
            }
            
            return entidades;
        }
    }
}
