/*
 * Writes one 0035 line per entity linked to the store's EntidadeId, choosing the entities by the
 * store's nature indicator. For an SCP, the entity is loaded by key. For a participating company
 * or cooperative, every SCP whose ostensive entity is that id contributes its entity. Any other
 * nature yields no lines.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0035 : Registro
    {
        private readonly IContribStore _storeContrib;

        private Numerico _identificacaoSCP = new Numerico("COD_SCP", 14, isMandatory: true);
        private Alpha _descricaoSCP = new Alpha("DESC_SCP", 255);
        private Alpha _informacaoComplementar = new Alpha("INF_COMP", 255);

        public Registro0035(IContribStore storeContrib) : base("0035")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_identificacaoSCP);
            this.AddField(_descricaoSCP);
            this.AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The three field objects are reused, so each is reassigned on every pass before
            // AppendLine writes the line.
            foreach (var entidade in GetEntidades())
            {
                // CNPJ takes priority, and CPF is used only when CNPJ is null or empty; either one
                // keeps digits only through OnlyNumbers.
                _identificacaoSCP.Value = string.IsNullOrEmpty(entidade.CNPJ) ? entidade.CPF.OnlyNumbers() : entidade.CNPJ.OnlyNumbers();
                _descricaoSCP.Value = entidade.RazaoSocial;
                _informacaoComplementar.Value = string.Empty;

                AppendLine(stringBuilder);
            }
        }

        private List<Entidade> GetEntidades()
        {
            List<Entidade> entidades = new List<Entidade>();
            if (_storeContrib.IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
            {
                Entidade entidade = DBGaldeZa.CreateObject<Entidade>();
                entidade.ID = _storeContrib.EntidadeId;
                // GetByKey returning false means no row exists for that id, so the list stays
                // empty and no line is written.
                if (entidade.GetByKey())
                {
                    entidades.Add(entidade);
                }
            }
            else if (_storeContrib.IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmpresarialParticipanteSPC
                || _storeContrib.IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeCooperativaParticipanteSPC)
            {
                var entidadesOstensivas = DBGaldeZa.GetAll<SociedadeEmContaDeParticipacao>(new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.EntidadeOstensiva, 
                    _storeContrib.EntidadeId));
                foreach (var entidadeOstensiva in entidadesOstensivas)
                {
                    var entidadeSPC = entidadeOstensiva.GetEntidade();
                    // Participations whose GetEntidade returns null are skipped rather than
                    // producing a line.
                    if (entidadeSPC != null)
                    {
                        entidades.Add(entidadeSPC);
                    }
                }
            }

            return entidades;
        }
    }
}
