/*
 * Provides municipality data through the sp0004_GetMunicipio procedure object and the Municipio
 * table. AtualizarMunicipios only runs the procedure for an explicit computer, user and
 * establishment. ObterPorId looks up one row under a given computer and user. GetAll runs the
 * procedure with only the establishment set, then reads every row for this machine and the user
 * read back from the procedure object.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using Obberel.DI;

using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Script;
using GaldeZa.DI.TabelasTemporarias;

#endregion

namespace GaldeZa.DI.Sped.Repositories
{
    public class MunicipioRepository : IMunicipioRepository
    {
        public void AtualizarMunicipios(string computador, int usuario, int estabelecimento)
        {
            var sp0004_GetMunicipio = DBTaxOne.CreateObject<sp0004_GetMunicipio>();
            sp0004_GetMunicipio.Computador = computador;
            sp0004_GetMunicipio.Usuario = usuario;
            sp0004_GetMunicipio.Entidade = estabelecimento;
            // Nothing is returned; callers that need the rows must query them afterwards with the
            // same computer and user, for example through ObterPorId.
            sp0004_GetMunicipio.Execute(false);
        }

        public Municipio ObterPorId(string computador, int usuario, int absId)
        {
            var municipio = DBTaxOne.CreateObject<Municipio>();
            var query = new TableQuery(municipio);

            query.Where.Add(new QueryParam(municipio.Collumns[Municipio.FieldsName.Computador], computador));
            query.Where.Add(new QueryParam(municipio.Collumns[Municipio.FieldsName.Usuario], usuario));
            query.Where.Add(new QueryParam(municipio.Collumns[Municipio.FieldsName.ID], absId));

            // FirstOrDefault returns null when no row has that ID for the computer and user.
            return municipio.FillCollection<Municipio>(query).FirstOrDefault();
        }

        public List<Municipio> GetAll(int estabelecimento)
        {
            var spGetMunicipio = DBTaxOne.CreateObject<sp0004_GetMunicipio>();
            spGetMunicipio.Entidade = estabelecimento;
            spGetMunicipio.Execute(false);

            // Usuario is read from the procedure object after Execute, not passed in by the
            // caller.
            return GetMunicipios(spGetMunicipio.Usuario);
        }

        private List<Municipio> GetMunicipios(int userId)
        {
            var municipio = DBTaxOne.CreateObject<Municipio>();

            var query = new TableQuery(municipio);
            query.Where.Add(new QueryParam(municipio.Collumns[Municipio.FieldsName.Computador], Environment.MachineName));
            // Unlike ObterPorId, there is no establishment or ID filter here, so every row stored
            // for this machine and user is returned.
            query.Where.Add(new QueryParam(municipio.Collumns[Municipio.FieldsName.Usuario], userId));

            return municipio.FillCollection<Municipio>(query);
        }
    }
}
