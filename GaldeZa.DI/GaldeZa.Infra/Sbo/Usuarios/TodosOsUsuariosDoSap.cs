using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Usuarios;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;

namespace GaldeZa.Infra.Sbo.Usuarios
{
    /// <summary>Os usuários da empresa do SAP Business One, lidos da OUSR do banco da empresa.</summary>
    public class TodosOsUsuariosDoSap : ITodosOsUsuariosDoSap
    {
        public IReadOnlyCollection<User> ObterTodos(IEmpresaDoSap empresa)
        {
            return empresa.CompanyDb.GetAll<User>();
        }
    }
}
