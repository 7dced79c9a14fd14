/*
 * Gets the SEF II taxpayer profile that is valid for an entity on a given date.
 */
using System;
using GaldeZa.DI.SEFII;

namespace GaldeZa.DI.SefII
{
    public interface IPerfilContribuinteRepository
    {
        PerfilContribuinteSef GetByValidity(int entityId, DateTime currentDate);
    }
}
