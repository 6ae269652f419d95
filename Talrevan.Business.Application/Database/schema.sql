-- Schema of the CompanySearchEngine database (PostgreSQL form). Names are lower case: PostgreSQL folds the
-- code's unquoted names; table columncase gives each column's exact case for the result sets.

-- Companies of the central database, searched through sp_PageShow (GetCompanys with a query string).
create table t_company (
  companyid uuid primary key,
  fullname text, address text, phone text, fax text, mobilephone text, emailaddress text, web text,
  person text, artificialperson text, industrytype text, industrytype1 text, industrytype2 text,
  businesstype text, businessscope text, employeenumber text, annualrevenue text, membertype text,
  postalcode text, province text, city text, description text, url text, method text, postdata text,
  fromweb text, category text,
  creationtime timestamp not null default localtimestamp,
  lastmodificationtime timestamp not null default localtimestamp,
  isdeleted boolean not null default false
);

-- The user's own collected companies (Merge, Update, DeleteCompanyById); read through v_Company.
create table company (like t_company including defaults including constraints);
alter table company add primary key (companyid);
create index company_fullname on company (fullname);
create view v_company as select * from company;

-- Industries in three levels; roots have parentid '0'.
create table industry (
  id text primary key,
  parentid text not null,
  industry text not null,
  depth int not null
);

-- Lookups (d_<name>) and customize tables (c_<name>).
create table d_province (
  referenceid uuid primary key,
  name text not null,
  code text,
  pycode text,
  countryid uuid,
  isdefault boolean not null default false,
  positionorder int not null default 0
);

create table d_city (
  referenceid uuid primary key,
  name text not null,
  provinceid uuid,
  pycode text,
  isdefault boolean not null default false,
  positionorder int not null default 0
);

create table c_fieldlegendname (
  tableid uuid not null,
  field text not null,
  legendname text not null,
  defaultvalue text,
  format text,
  positionorder int not null default 0,
  primary key (tableid, field)
);

create table c_listview (
  headerfield text primary key,
  textalign text not null default 'Left',
  positionorder int not null default 0
);

-- Sites that can be searched (rows: seed-targetwebs.sql) and the sites each user may use.
create table targetwebs (
  targetwebid uuid primary key,
  name text not null,
  url text,
  category text,
  creationtime timestamp not null default localtimestamp,
  block text
);

create table users (
  userid uuid primary key,
  username text not null unique,
  -- lower-case hex SHA-256 of the UTF-8 password; null until the account is activated
  password text,
  -- given to the user out of band; Activate(userName, newPassword, code) must match it
  activatecode text,
  memberid uuid,
  smsserviceid text,
  phonecallserviceid text,
  createdbyuserid uuid, lastmodifiedbyuserid uuid,
  accountstatus int not null default 0,
  fromtype int not null default 0,
  signincounter int not null default 0,
  -- 1 = trial user (as RegisteBC registers), 2 = full user
  usertype int not null default 1,
  isactivated boolean not null default false,
  isdeleted boolean not null default false,
  islocked boolean not null default false,
  isprohibited boolean not null default false,
  creationtime timestamp not null default localtimestamp,
  lastchangepasswordtime timestamp,
  lastmodificationtime timestamp,
  lastsignintime timestamp,
  startservicedate timestamp,
  address text, city text, content text, createdbyuserfullname text, emailaddress text, faxnumber text,
  fullname text, imaccount text, industrytype text, lastmodifiedbyuserfullname text, macaddress text,
  mobilephonenumber text, person text, postalcode text, sales text, telephonenumber text
);

create table userwebs (
  userid uuid not null,
  webid uuid not null,
  primary key (userid, webid)
);

-- Exact case of the column names, as the data sets name them.
create table columncase (name text primary key);
create unique index columncase_lower on columncase (lower(name));
insert into columncase values
  ('CompanyId'), ('FullName'), ('Address'), ('Phone'), ('Fax'), ('MobilePhone'), ('EmailAddress'), ('Web'),
  ('Person'), ('ArtificialPerson'), ('IndustryType'), ('IndustryType1'), ('IndustryType2'), ('BusinessType'),
  ('BusinessScope'), ('EmployeeNumber'), ('AnnualRevenue'), ('MemberType'), ('PostalCode'), ('Province'),
  ('City'), ('Description'), ('Url'), ('Method'), ('PostData'), ('FromWeb'), ('Category'), ('CreationTime'),
  ('LastModificationTime'), ('IsDeleted'),
  ('Id'), ('ParentId'), ('Industry'), ('Depth'),
  ('ReferenceId'), ('Name'), ('Code'), ('PyCode'), ('CountryId'), ('ProvinceId'), ('IsDefault'), ('PositionOrder'),
  ('TableId'), ('Field'), ('LegendName'), ('DefaultValue'), ('Format'), ('headerField'), ('TextAlign'),
  ('TargetWebId'), ('Block'), ('UserId'), ('WebId'),
  ('UserName'), ('Password'), ('ActivateCode'), ('MemberId'), ('SMSServiceId'), ('PhoneCallServiceId'), ('CreatedByUserId'),
  ('LastModifiedByUserId'), ('AccountStatus'), ('FromType'), ('SignInCounter'), ('UserType'), ('IsActivated'),
  ('IsLocked'), ('IsProhibited'), ('LastChangePasswordTime'), ('LastSignInTime'), ('StartServiceDate'),
  ('Content'), ('CreatedByUserFullName'), ('FaxNumber'), ('IMAccount'), ('LastModifiedByUserFullName'),
  ('MacAddress'), ('MobilePhoneNumber'), ('Sales'), ('TelePhoneNumber');
