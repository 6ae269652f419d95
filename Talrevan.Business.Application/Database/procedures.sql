-- Functions and procedures of the CompanySearchEngine database (PostgreSQL form).
-- A "stored procedure" of the code is a function here: SqlHelper calls `select * from name(param => value, ...)`;
-- out parameters come back as columns of the one row, result sets as refcursor columns.

-- The T-SQL functions that the code's query texts use.
create function getdate() returns timestamp language sql stable as 'select localtimestamp';

create function len(s text) returns int language sql immutable as 'select char_length(rtrim(s))';

-- A bit column compared with a number (isDeleted=0).
create function booleq(b boolean, i int) returns boolean language sql immutable as 'select b = (i <> 0)';
create operator = (leftarg = boolean, rightarg = int, function = booleq);

-- datediff(unit, a, b): day boundaries (dy, dd) or seconds (ss) from a to b.
create function datediff(unit text, a timestamp, b timestamp) returns bigint language sql immutable as $$
  select case lower(unit)
    when 'dy' then b::date - a::date
    when 'dd' then b::date - a::date
    when 'ss' then extract(epoch from date_trunc('second', b) - date_trunc('second', a))::bigint
  end
$$;

-- contains(column, 'words'): full-text match, here a case-insensitive search for the words.
create function contains(s text, words text) returns boolean language sql immutable as
  'select strpos(lower(coalesce(s, '''')), lower(words)) > 0';

-- contains(*, 'words') on t_company: the columns of its full-text index.
create function contains(c t_company, words text) returns boolean language sql immutable as $$
  select contains(concat_ws(' ', c.fullname, c.address, c.person, c.industrytype, c.industrytype1,
    c.industrytype2, c.businesstype, c.businessscope, c.description, c.province, c.city), words)
$$;

-- Turns the T-SQL forms of a query text that the functions above cannot take into PostgreSQL.
create function tsql(q text) returns text language sql immutable as $$
  select regexp_replace(regexp_replace(regexp_replace(q,
    'datediff\s*\(\s*(\w+)\s*,', 'datediff(''\1'',', 'gi'),
    'contains\s*\(\s*\*\s*,', 'contains(t_company,', 'gi'),
    '([<>!])\s+=', '\1=', 'g')
$$;

-- sp_PageShow: the page pageindex (from 1) of pagesize rows of the query sql, and the number of rows.
-- The first result set has the query's columns and no rows; the second holds the page.
create function sp_pageshow(sql text, pageindex int, pagesize int,
  out recordcounter int, out head refcursor, out page refcursor) language plpgsql as $$
begin
  sql := tsql(sql);
  execute 'select count(*) from (' || sql || ') q' into recordcounter;
  open head for execute 'select * from (' || sql || ') q limit 0';
  open page for execute sql || ' limit ' || pagesize || ' offset ' || (greatest(pageindex, 1) - 1) * pagesize;
end $$;

-- Merge: stores a collected company in the user's companies.
-- result: 0 new, 1 merged into the stored company of that name, 2 already stored, 3 invalid (no name).
create function mergecompany(companyid uuid, fullname text, address text default null, phone text default null,
  fax text default null, mobilephone text default null, emailaddress text default null, web text default null,
  person text default null, artificialperson text default null, industrytype text default null,
  industrytype1 text default null, industrytype2 text default null, businesstype text default null,
  businessscope text default null, employeenumber text default null, annualrevenue text default null,
  membertype text default null, postalcode text default null, province text default null, city text default null,
  description text default null, url text default null, method text default null, postdata text default null,
  fromweb text default null, category text default null, out result int) language plpgsql as $$
declare
  stored company;
  merged company;
begin
  if coalesce(trim(fullname), '') = '' then
    result := 3;
    return;
  end if;
  select * into stored from company c where c.fullname = mergecompany.fullname and not c.isdeleted limit 1;
  if not found then
    -- a company the user deleted keeps its row (isdeleted), so the one collected again takes a new id
    insert into company values (case when companyid is null or exists (select from company c
      where c.companyid = mergecompany.companyid) then gen_random_uuid() else companyid end, fullname, address, phone, fax, mobilephone,
      emailaddress, web, person, artificialperson, industrytype, industrytype1, industrytype2, businesstype,
      businessscope, employeenumber, annualrevenue, membertype, postalcode, province, city, description, url,
      method, postdata, fromweb, category, localtimestamp, localtimestamp, false);
    result := 0;
    return;
  end if;
  merged := stored;
  -- empty fields of the stored company take the collected values
  merged.address := coalesce(nullif(stored.address, ''), address);
  merged.phone := coalesce(nullif(stored.phone, ''), phone);
  merged.fax := coalesce(nullif(stored.fax, ''), fax);
  merged.mobilephone := coalesce(nullif(stored.mobilephone, ''), mobilephone);
  merged.emailaddress := coalesce(nullif(stored.emailaddress, ''), emailaddress);
  merged.web := coalesce(nullif(stored.web, ''), web);
  merged.person := coalesce(nullif(stored.person, ''), person);
  merged.artificialperson := coalesce(nullif(stored.artificialperson, ''), artificialperson);
  merged.industrytype := coalesce(nullif(stored.industrytype, ''), industrytype);
  merged.industrytype1 := coalesce(nullif(stored.industrytype1, ''), industrytype1);
  merged.industrytype2 := coalesce(nullif(stored.industrytype2, ''), industrytype2);
  merged.businesstype := coalesce(nullif(stored.businesstype, ''), businesstype);
  merged.businessscope := coalesce(nullif(stored.businessscope, ''), businessscope);
  merged.employeenumber := coalesce(nullif(stored.employeenumber, ''), employeenumber);
  merged.annualrevenue := coalesce(nullif(stored.annualrevenue, ''), annualrevenue);
  merged.membertype := coalesce(nullif(stored.membertype, ''), membertype);
  merged.postalcode := coalesce(nullif(stored.postalcode, ''), postalcode);
  merged.province := coalesce(nullif(stored.province, ''), province);
  merged.city := coalesce(nullif(stored.city, ''), city);
  merged.description := coalesce(nullif(stored.description, ''), description);
  if merged is not distinct from stored then
    result := 2;
    return;
  end if;
  merged.lastmodificationtime := localtimestamp;
  update company c set (address, phone, fax, mobilephone, emailaddress, web, person, artificialperson, industrytype,
    industrytype1, industrytype2, businesstype, businessscope, employeenumber, annualrevenue, membertype, postalcode,
    province, city, description, lastmodificationtime) = (merged.address, merged.phone, merged.fax, merged.mobilephone,
    merged.emailaddress, merged.web, merged.person, merged.artificialperson, merged.industrytype, merged.industrytype1,
    merged.industrytype2, merged.businesstype, merged.businessscope, merged.employeenumber, merged.annualrevenue, merged.membertype,
    merged.postalcode, merged.province, merged.city, merged.description, merged.lastmodificationtime)
  where c.companyid = stored.companyid;
  result := 1;
end $$;

-- Synchronize_LookUps: writes one row of the lookup table tablename (d_<name>).
-- action: 2 create, 4 update, 8 delete. Columns that the table lacks, or that were not sent, are left out.
create function synchronize_lookups(tablename text, action int, referenceid uuid, name text default null,
  code text default null, pycode text default null, countryid uuid default null, provinceid uuid default null,
  isdefault boolean default null, positionorder int default null) returns void language plpgsql as $$
declare
  v jsonb := jsonb_strip_nulls(jsonb_build_object('referenceid', coalesce(referenceid, gen_random_uuid()), 'name', name, 'code', code,
    'pycode', pycode, 'countryid', countryid, 'provinceid', provinceid, 'isdefault', isdefault,
    'positionorder', positionorder));
  cols text;
begin
  select string_agg(quote_ident(a.attname), ', ') into cols from pg_attribute a
  where a.attrelid = tablename::regclass and a.attnum > 0 and not a.attisdropped and v ? a.attname;
  if action = 2 then
    execute format('insert into %s (%s) select %s from jsonb_populate_record(null::%s, $1)', tablename::regclass,
      cols, cols, tablename::regclass) using v;
  elsif action = 4 then
    execute format('update %s set (%s) = (select %s from jsonb_populate_record(null::%s, $1)) where referenceid = $2',
      tablename::regclass, cols, cols, tablename::regclass) using v, referenceid;
  elsif action = 8 then
    execute format('delete from %s where referenceid = $1', tablename::regclass) using referenceid;
  end if;
end $$;

-- BackUp / Restore: the user's companies to and from a file of the database server.
create function backup(file text) returns void language plpgsql as $$
begin
  execute format('copy company to %L with (format binary)', file);
end $$;

create function restore(file text) returns void language plpgsql as $$
begin
  delete from company;
  execute format('copy company from %L with (format binary)', file);
end $$;
