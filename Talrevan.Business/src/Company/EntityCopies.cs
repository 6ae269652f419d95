namespace Talrevan.Business.Company {
    using System;

    /// <summary>
    /// The service's copy of the CompanyData schema.
    /// </summary>
    [Serializable]
    public class CompanyData : Talrevan.Business.Application.Entities.CompanyData {
    }

    /// <summary>
    /// The service's copy of the CustomizeData schema.
    /// </summary>
    [Serializable]
    public class CustomizeData : Talrevan.Business.Application.Entities.CustomizeData {
    }
}
