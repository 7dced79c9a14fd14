/*
 * Writes one 0140 line per establishment in the store. Right after each line it runs every record
 * in Registros with that establishment as key, so the child lines repeat under each establishment.
 * The constructor registers the fields and then builds the children, so which children exist is
 * fixed at construction. Field values are overwritten for every establishment before its line is
 * written.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    internal class Registro0140 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigo = new Alpha("COD_EST", 60, false, false);
        private readonly Alpha _nome = new Alpha("NOME", 100, false, true);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Alpha _uf = new Alpha("UF", 2, false, true);
        private readonly AlphaCodigoIndentificacao _ie = new AlphaCodigoIndentificacao("IE", false);
        private readonly Numerico _codigoMunicipio = new Numerico("COD_MUN", 7, true, false);
        private readonly AlphaCodigoIndentificacao _im = new AlphaCodigoIndentificacao("IM", false);
        private readonly Alpha _suframa = new Alpha("SUFRAMA", 9, false, false);

        public Registro0140(IContribStore storeContrib)
            : base("0140")
        {
            _storeContrib = storeContrib;
            AddFields();

            // The flag is read once here; changing it on the store afterwards does not add or
            // remove 0145.
            if (storeContrib.ContribuicaoPrevidenciariaReceitaBruta)
            {

                AddRecord<Registro0145>(new Registro0145(storeContrib));
            }

            AddRecord<Registro0150>(new Registro0150(storeContrib));
            AddRecord<Registro0190>(new Registro0190(storeContrib));

            // These three records are passed to the Registro0200 constructor instead of being
            // added here.
            List<IRegistro> registrosFilho200 = new List<IRegistro>()
            {
                new Registro0205(storeContrib),
                new Registro0206(storeContrib),
                new Registro0208(),
            };

            AddRecord<Registro0200>(new Registro0200(storeContrib, registrosFilho200));

            AddRecord<Registro0400>(new Registro0400(storeContrib));
            AddRecord<Registro0450>(new Registro0450(storeContrib));
        }

        private void AddFields()
        {
            AddField<Alpha>(_codigo);
            AddField<Alpha>(_nome);
            AddField<NumericoCodigoIdentificacao>(_cnpj);
            AddField<Alpha>(_uf);
            AddField<AlphaCodigoIndentificacao>(_ie);
            AddField<Numerico>(_codigoMunicipio);
            AddField<AlphaCodigoIndentificacao>(_im);
            AddField<Alpha>(_suframa);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var listaEstabelecimentos = _storeContrib.Estabelecimentos;
            foreach (var estabelecimento in listaEstabelecimentos)
            {
                _codigo.Value = estabelecimento.Codigo;
                _nome.Value = estabelecimento.Nome.NoAccents();
                // The CNPJ is resolved through the store's ObterCnpjDaEntidade from the
                // establishment's value rather than assigned as read.
                _cnpj.Value = _storeContrib.ObterCnpjDaEntidade(estabelecimento.Cnpj);
                _uf.Value = estabelecimento.UF;
                // Establishments that are not ICMS contributors get an empty IE, regardless of any
                // IE stored on the establishment.
                _ie.Value = estabelecimento.EmpresaNaoContribuinteICMS ? string.Empty : estabelecimento.IE;
                _im.Value = estabelecimento.IM;
                _suframa.Value = estabelecimento.Suframa;
                _codigoMunicipio.Value = estabelecimento.CodigoMunicipio;

                AppendLine(stringBuilder);

                // Runs after the establishment line, so child lines follow their parent, and each
                // child gets the establishment as chaveRegistroSuperior.
                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, estabelecimento);
                }
            }
        }
    }
}
