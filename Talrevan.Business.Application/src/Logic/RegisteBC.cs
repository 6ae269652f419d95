/*
 * Registers a new user. The requested name is checked for uniqueness, then the first registration
 * row is copied into a fully filled customer row and stored. A taken name raises
 * UserNameAlreadyTakenException and stores nothing.
 */
using System;
using Talrevan.Business.Application.Data;
using Talrevan.Business.Application.Entities;
using BusinessExceptions=Talrevan.Business.Application.Exceptions;
using CommonExceptions=Talrevan.Business.Configuration.Exceptions;

namespace Talrevan.Business.Application.Logic
{
	/// <summary>
	/// RegisteBC 的摘要说明。
	/// </summary>
	public class RegisteBC
	{

		static public void RegisteNewUser(RegisterUserData users)
		{
			// Only RegisterUsers[0] is read here and in Transfer2CustomerData, so extra rows are
			// ignored and an empty table throws before anything is stored.
			if (CheckUniqueUserName(users.RegisterUsers[0].UserName)) 
			{    
				EditCustomerData customers=Transfer2CustomerData(users);
				Dalcs.RegisteDalc.RegisteNewUser(customers);
			}
			else
				throw new CommonExceptions.UserNameAlreadyTakenException();
		}

		static private bool CheckUniqueUserName(string userName)
		{
			return Dalcs.RegisteDalc.CheckUniqueUserName(userName);
		}
		static private EditCustomerData  Transfer2CustomerData(RegisterUserData users)
		{
			EditCustomerData data=new EditCustomerData();
			// Every column gets a value, with empty strings, Guid.Empty, zero or false where the
			// registration supplies nothing.
			EditCustomerData.UsersRow row=data.Users.NewUsersRow();
			row.AccountStatus=0;
			row.Address=String.Empty;
			row.City=String.Empty;
			row.Content=String.Empty;
			row.CreatedByUserFullName=String.Empty;
			row.CreatedByUserId=Guid.Empty;
			// Each DateTime.Now is read separately, so the creation, modification, sign-in and
			// service-start times can differ by a few ticks.
			row.CreationTime=System.DateTime.Now;
			row.EmailAddress=users.RegisterUsers[0].EmailAddress;
			row.FaxNumber=users.RegisterUsers[0].Fax;
			row.FromType=0;
			row.FullName=users.RegisterUsers[0].FullName;
			row.IMAccount=users.RegisterUsers[0].IM;
			row.IndustryType=String.Empty;
			row.IsActivated=false;
			row.IsDeleted=false;
			row.IsLocked=false;
			row.IsProhibited=false;
			row.LastChangePasswordTime=System.DateTime.Now;
			row.LastModificationTime=System.DateTime.Now;
			row.LastModifiedByUserFullName=String.Empty;
			row.LastModifiedByUserId=Guid.Empty;
			row.LastSignInTime=System.DateTime.Now;
			row.MacAddress=String.Empty;
			row.MobilePhoneNumber=String.Empty;
			row.Person=users.RegisterUsers[0].Person;
			row.PostalCode=String.Empty;
			row.Sales=String.Empty;
			row.SignInCounter=0;
			row.StartServiceDate=System.DateTime.Now;
			row.TelePhoneNumber=users.RegisterUsers[0].Phone;
			// A fresh Guid is generated here, so the user id never comes from the caller.
			row.UserId=Guid.NewGuid();
			row.UserName=users.RegisterUsers[0].UserName;
			row.UserType=1;
			data.Users.AddUsersRow(row);
			return data;
		}
	}
}
