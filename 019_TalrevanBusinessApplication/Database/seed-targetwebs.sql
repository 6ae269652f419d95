-- The target web sites (Block = the search engine plug-in, Talrevan.SearchEngine.<Block>.dll) and the
-- seeded users' entitlement to them. Each site's configuration file is named in the web root's TargetWebs.config.
insert into targetwebs (targetwebid, name, url, category, creationtime, block) values
  ('c0000000-0000-0000-0000-000000000002', 'ChaQY', 'http://www.chaqy.example', '行业网站', '2008-01-01', 'ChaQY'),
  ('c0000000-0000-0000-0000-000000000003', '水产网', 'http://www.aquafind.example', '行业网站', '2008-01-01', 'AquaFind'),
  ('c0000000-0000-0000-0000-000000000004', 'Ecteema', 'http://www.ecteema.example', '行业网站', '2008-01-01', 'Ecteema'),
  ('c0000000-0000-0000-0000-000000000006', 'FJPages', 'http://www.fjpages.example', '行业网站', '2008-01-01', 'FJPages'),
  ('c0000000-0000-0000-0000-000000000007', 'DraroRex', 'http://www.drarorex.example', '行业网站', '2008-01-01', 'DraroRex'),
  ('c0000000-0000-0000-0000-000000000008', 'ZOL', 'http://www.zol.example', '行业网站', '2008-01-01', 'ZOL'),
  ('c0000000-0000-0000-0000-000000000010', '51Job', 'http://www.51job.example', '招聘网站', '2008-01-01', '_51Job'),
  ('c0000000-0000-0000-0000-000000000011', 'NPE', 'http://www.npe.example', '行业网站', '2008-01-01', 'NPE'),
  ('c0000000-0000-0000-0000-000000000012', 'BELROTRO', 'http://www.belrotro.example', '行业网站', '2008-01-01', 'BELROTRO'),
  ('c0000000-0000-0000-0000-000000000013', 'GlobalSources', 'http://www.globalsources.example', '行业网站', '2008-01-01', 'GlobalSources'),
  ('c0000000-0000-0000-0000-000000000015', '紧固件网', 'http://www.chinafastener.example', '行业网站', '2008-01-01', 'ChinaFastener'),
  ('c0000000-0000-0000-0000-000000000016', '招聘时报', 'http://www.careertimes.example', '招聘网站', '2008-01-01', 'CareerTimes'),
  ('c0000000-0000-0000-0000-000000000024', '21Page', 'http://www.21page.example', '行业网站', '2008-01-01', '_21Page'),
  ('c0000000-0000-0000-0000-000000000025', '7198', 'http://www.7198.example', '行业网站', '2008-01-01', '_7198'),
  ('c0000000-0000-0000-0000-000000000026', 'AgroTrade', 'http://www.agrotrade.example', '行业网站', '2008-01-01', 'AgroTrade'),
  ('c0000000-0000-0000-0000-000000000027', 'Alibaba', 'http://www.alibaba.example', '行业网站', '2008-01-01', 'Alibaba'),
  ('c0000000-0000-0000-0000-000000000028', 'AlibabaInternational', 'http://www.alibabainternational.example', '行业网站', '2008-01-01', 'AlibabaInternational'),
  ('c0000000-0000-0000-0000-000000000030', 'China', 'http://www.china.example', '行业网站', '2008-01-01', 'China'),
  ('c0000000-0000-0000-0000-000000000032', 'CommerceTW', 'http://www.commercetw.example', '行业网站', '2008-01-01', 'CommerceTW'),
  ('c0000000-0000-0000-0000-000000000033', 'Common', 'http://www.common.example', '行业网站', '2008-01-01', 'Common'),
  ('c0000000-0000-0000-0000-000000000035', 'DIYTrade', 'http://www.diytrade.example', '行业网站', '2008-01-01', 'DIYTrade'),
  ('c0000000-0000-0000-0000-000000000036', 'EC', 'http://www.ec.example', '行业网站', '2008-01-01', 'EC'),
  ('c0000000-0000-0000-0000-000000000037', 'FoodQS', 'http://www.foodqs.example', '行业网站', '2008-01-01', 'FoodQS'),
  ('c0000000-0000-0000-0000-000000000040', 'HC360', 'http://www.hc360.example', '行业网站', '2008-01-01', 'HC360'),
  ('c0000000-0000-0000-0000-000000000042', 'Job5156', 'http://www.job5156.example', '招聘网站', '2008-01-01', 'Job5156'),
  ('c0000000-0000-0000-0000-000000000043', 'Jobcn', 'http://www.jobcn.example', '招聘网站', '2008-01-01', 'Jobcn'),
  ('c0000000-0000-0000-0000-000000000045', 'JSRC', 'http://www.jsrc.example', '招聘网站', '2008-01-01', 'JSRC'),
  ('c0000000-0000-0000-0000-000000000048', 'NJRSRC', 'http://www.njrsrc.example', '招聘网站', '2008-01-01', 'NJRSRC'),
  ('c0000000-0000-0000-0000-000000000049', 'Pack', 'http://www.pack.example', '行业网站', '2008-01-01', 'Pack'),
  ('c0000000-0000-0000-0000-000000000050', 'Polymer', 'http://www.polymer.example', '行业网站', '2008-01-01', 'Polymer'),
  ('c0000000-0000-0000-0000-000000000051', 'PRIRABEX', 'http://www.prirabex.example', '行业网站', '2008-01-01', 'PRIRABEX'),
  ('c0000000-0000-0000-0000-000000000052', 'RecruitOnline', 'http://www.recruitonline.example', '招聘网站', '2008-01-01', 'RecruitOnline'),
  ('c0000000-0000-0000-0000-000000000053', 'SoHu', 'http://www.sohu.example', '行业网站', '2008-01-01', 'SoHu'),
  ('c0000000-0000-0000-0000-000000000054', 'VDMA', 'http://www.vdma.example', '行业网站', '2008-01-01', 'VDMA'),
  ('c0000000-0000-0000-0000-000000000055', 'VRHR', 'http://www.vrhr.example', '招聘网站', '2008-01-01', 'VRHR'),
  ('c0000000-0000-0000-0000-000000000056', 'YellowPage', 'http://www.yellowpage.example', '行业网站', '2008-01-01', 'YellowPage'),
  ('c0000000-0000-0000-0000-000000000057', 'ZGHZP', 'http://www.zghzp.example', '招聘网站', '2008-01-01', 'ZGHZP');

insert into userwebs (userid, webid)
select u.userid, t.targetwebid from users u cross join targetwebs t
where u.userid in ('a0000000-0000-0000-0000-000000000001', 'a0000000-0000-0000-0000-000000000002');
