namespace Talrevan.Business.Configuration {
    using System;

    /// <summary>
    /// The service's copy of the TargetWebData schema.
    /// </summary>
    [Serializable]
    public class TargetWebData : Talrevan.Business.Application.Entities.TargetWebData {
    }

    /// <summary>
    /// The service's copy of the UserWebData schema.
    /// </summary>
    [Serializable]
    public class UserWebData : Talrevan.Business.Application.Entities.UserWebData {
    }
}
