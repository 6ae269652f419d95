/*
 * Gives static, typed access to each service interface through ServiceFactory.Create.
 * Authentication and Configuration create a new instance on every property read, so each read
 * picks up the current CallerCredentials and server settings. Company, Communication, DataBase,
 * Registe and RegisteWebAdapter create their instance on first read and keep it in a static field
 * for the life of the process. Later reads of those five reuse the instance prepared with the
 * credentials and settings current at that first read. The constants pair an XML namespace with a
 * default service address for the authentication, configuration, company, communication and
 * registration web services.
 */
namespace Talrevan.Business
{
	using Talrevan.Business.Application.Services;
	
	/// <summary>
	/// Abstracts access to service objects.
	/// </summary>
	public sealed class ServiceInterfaces
	{
		public const string AuthenticationNamespace = "http://Talrevan/Business/WebServices/AuthenticationWebService/";
		public const string AuthenticationUri = "http://localhost/AuthenticationWebService.asmx";
		public const string ConfigurationNamespace = "http://Talrevan/Business/WebServices/ConfigurationWebService/";
		public const string ConfigurationUri = "http://localhost/ConfigurationWebService.asmx";
		public const string CompanyNamespace = "http://Talrevan/Business/WebServices/CompanyWebService/";
		public const string CompanyUri = "http://localhost/CompanyWebService.asmx";
		public const string CommunicationNamespace = "http://Talrevan/Business/WebServices/CommunicationWebService/";
		public const string CommunicationUri = "http://localhost/CommunicationWebService.asmx";
        public const string RegisteWebNamespace = "http://Talrevan/Business/WebServices/RegisteWebService/";
        public const string RegisteWebUri = "http://localhost/RegisteWebService.asmx";

        /// <summary>
        /// Cached instances filled by the properties below, each null until its first successful
        /// read.
        /// </summary>
        protected static ICompanyService companyService;
        protected static IDataBaseService dataBaseService;
        protected static ICommunicationService communicationService;
        protected static IRegisteWebService registeWebService;
        protected static IRegisteService registeService;
        
		#region Private Constructor

		private ServiceInterfaces()
		{
		}

		#endregion

		#region StaticProperties

		public static IAuthenticationService Authentication
		{
			// Not cached: each read builds and prepares a fresh service with the credentials
			// current at that moment.
			get { return ServiceFactory.Create(typeof(IAuthenticationService)) as IAuthenticationService; }
		}

        public static IRegisteWebService RegisteWebAdapter
        {
            get {
                // The field also stays null when Create returns an object that does not implement
                // this interface, and the next read then calls Create again.
                if (registeWebService == null)
                    registeWebService = ServiceFactory.Create(typeof(IRegisteWebService)) as IRegisteWebService;
                return registeWebService; 
            }
        }

        public static IRegisteService Registe
        {
            get
            {
                if (registeService == null)
                    registeService = ServiceFactory.Create(typeof(IRegisteService)) as IRegisteService;
                return registeService;
            }
        }

		public static IConfigurationService Configuration
		{
			// Not cached, like Authentication, so each read creates and prepares a new instance.
			get { return ServiceFactory.Create(typeof(IConfigurationService)) as IConfigurationService; }
		}

		public static ICompanyService Company
		{
			get 
			{ 
				if(companyService == null)
					companyService = ServiceFactory.Create(typeof(ICompanyService)) as ICompanyService;
				return companyService;
			}
		}

		public static ICommunicationService Communication
		{
			get 
			{ 
				if(communicationService == null)
					communicationService = ServiceFactory.Create(typeof(ICommunicationService)) as ICommunicationService;
				return communicationService;
			}
		}

		public static IDataBaseService DataBase
		{
			get 
			{ 
				if(dataBaseService == null)
					dataBaseService = ServiceFactory.Create(typeof(IDataBaseService)) as IDataBaseService;
				return dataBaseService;
			}
		}
		#endregion
	}
}
