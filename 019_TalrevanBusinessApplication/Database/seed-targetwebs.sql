-- The target web sites (Block = the search engine plug-in, Talrevan.SearchEngine.<Block>.dll) and the
-- seeded users' entitlement to them. Each site's configuration file is named in the web root's TargetWebs.config.
insert into targetwebs (targetwebid, name, url, category, creationtime, block) values
  ('c0000000-0000-0000-0000-000000000003', '水产网', 'http://www.aquafind.example', '行业网站', '2008-01-01', 'AquaFind'),
  ('c0000000-0000-0000-0000-000000000015', '紧固件网', 'http://www.chinafastener.example', '行业网站', '2008-01-01', 'ChinaFastener'),
  ('c0000000-0000-0000-0000-000000000016', '招聘时报', 'http://www.careertimes.example', '招聘网站', '2008-01-01', 'CareerTimes');

insert into userwebs (userid, webid)
select u.userid, t.targetwebid from users u cross join targetwebs t
where u.userid in ('a0000000-0000-0000-0000-000000000001', 'a0000000-0000-0000-0000-000000000002');
