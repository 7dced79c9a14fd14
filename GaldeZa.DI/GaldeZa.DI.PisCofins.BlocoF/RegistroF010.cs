/*
 * Writes one F010 line per establishment in the store, carrying its CNPJ. Right after each line it
 * appends every per-establishment record passed in, so each establishment's detail lines follow
 * its own F010 line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;

        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        public RegistroF010(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos)
            : base("F010")
        {
            _storeContrib = storeContrib;
            // Children go into Registros and into the typed list; Append uses only the typed list,
            // because it must pass the establishment to each child.
            registroEstabelecimentos.ForEach(c => Registros.Add(c));
            _registroEstabelecimentos = registroEstabelecimentos;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var estabelecimento in _storeContrib.Estabelecimentos)
            {
                // The single CNPJ field is overwritten for each establishment before its line is
                // written.
                _cnpj.Value = estabelecimento.Cnpj;
                AppendLine(stringBuilder);

                foreach (var registroEstabelecimento in _registroEstabelecimentos)
                {
                    registroEstabelecimento.Append(stringBuilder, estabelecimento);
                }
            }
        }
    }
}
