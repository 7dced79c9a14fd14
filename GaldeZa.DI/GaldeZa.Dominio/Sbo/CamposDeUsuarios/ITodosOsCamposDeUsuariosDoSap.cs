using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.CamposDeUsuarios
{
    public interface ITodosOsCamposDeUsuariosDoSap
    {
        /// <summary>Se todos os campos de usuário (sem o prefixo U_) existem na tabela do SAP Business One.</summary>
        bool ExisteCampos(IEmpresaDoSap empresa, string tabela, string[] campos);
    }
}
