/*
 * Writes one record 0035 line for each SCP. It joins the store's SociedadeContaDeParticipacao list
 * with EntidadeSociedadeEmContaDeParticipacao and fills each line with the joined entity's CNPJ
 * and corporate name.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using System.Linq;
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;
namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0035 : Registro
    {
        public Registro0035(IContabilStore contabilStore) : base("0035")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // When the store's form of bookkeeping equals LivroRazaoAuxiliar's integer value, no
            // 0035 line is written at all.
            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar.To<int>())
            {
                return;
            }
            // This is an inner join on sociedade.Entidade == entidadescp.ID. An SCP with no
            // matching entity produces no line, and an ID matched by two entities produces two
            // lines. ToList runs the whole query before any line is written.
            foreach (var scp in (from sociedade in _contabilStore.SociedadeContaDeParticipacao
                                 join entidadescp in _contabilStore.EntidadeSociedadeEmContaDeParticipacao on sociedade.Entidade equals entidadescp.ID
                                 select new { entidadescp.RazaoSocial, entidadescp.CNPJ, entidadescp }).ToList())
            {
                // The two fields are reused on every pass and overwritten before each AppendLine,
                // so each line carries only the current pair. The CNPJ passes through NoSimbols
                // first.
                COD_SCP.Value = scp.CNPJ.NoSimbols();
                NOME_SCP.Value = scp.RazaoSocial;
                AppendLine(stringBuilder);
            }
        }

        #region Campos

        private IContabilStore _contabilStore;
        private readonly Campos.NumericoCodigoIdentificacao COD_SCP = new Campos.NumericoCodigoIdentificacao("COD_SCP", 14, true);
        private readonly Campos.Alpha NOME_SCP = new Campos.Alpha("NOME_SCP");

        #endregion
        
        private void AddFields()
        {
            AddField(COD_SCP);
            AddField(NOME_SCP);
        }
    }
}
