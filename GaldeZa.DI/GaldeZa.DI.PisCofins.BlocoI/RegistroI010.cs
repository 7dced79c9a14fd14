/*
 * Writes one I010 line for each establishment in the contributor store that has a matching I100
 * record, filling CNPJ and IND_ATIV from that establishment and record. Each child establishment
 * register then appends its own lines for the same establishment. The child registers are given at
 * construction and also added to Registros.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly NumericoCodigoIdentificacao _indicadorOperacao = new NumericoCodigoIdentificacao("IND_ATIV", 2, true);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        public RegistroI010(IContribStore contribStore, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("I010")
        {
            _storeContrib = contribStore;
            _registroEstabelecimentos = registroEstabelecimentos;
            // Each child is cast to IRegistro, so a child that does not implement it throws
            // InvalidCastException here.
            registroEstabelecimentos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }
        private void AddFields()
        {
            AddField(_cnpj);
            AddField(_indicadorOperacao);
            AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var entidade in _storeContrib.Estabelecimentos)
            {
                // Only the first I100 whose EntidadeId equals the establishment's Codigo is used;
                // an establishment with none gets no I010 line and no child lines.
                var I100 = _storeContrib.I100Records.FirstOrDefault(c => c.EntidadeId == entidade.Codigo);
                if (I100 != null)
                {
                    _cnpj.Value = entidade.Cnpj;
                    _indicadorOperacao.Value = I100.IndicadorOperId;

                    AppendLine(stringBuilder);
                    foreach (var registroEstabelecimento in _registroEstabelecimentos)
                    {
                        // Children get the current establishment as their key, so their lines
                        // follow its I010 line.
                        registroEstabelecimento.Append(stringBuilder, entidade);
                    }

                }
            }
        }

    }
}
