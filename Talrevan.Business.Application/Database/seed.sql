-- Seed data: lookups, industries, customize tables, two users and a few companies of the central database.

insert into d_province (referenceid, name, code, pycode, countryid, isdefault, positionorder) values
  ('1a000000-0000-0000-0000-000000000001', '北京', '11', 'BJ', 'c0000000-0000-0000-0000-000000000086', false, 1),
  ('1a000000-0000-0000-0000-000000000002', '广东', '44', 'GD', 'c0000000-0000-0000-0000-000000000086', false, 2),
  ('1a000000-0000-0000-0000-000000000003', '浙江', '33', 'ZJ', 'c0000000-0000-0000-0000-000000000086', false, 3),
  ('1a000000-0000-0000-0000-000000000004', '上海', '31', 'SH', 'c0000000-0000-0000-0000-000000000086', false, 4),
  ('1a000000-0000-0000-0000-000000000005', '山东', '37', 'SD', 'c0000000-0000-0000-0000-000000000086', false, 5);

insert into d_city (referenceid, name, provinceid, pycode, isdefault, positionorder) values
  ('00000000-0000-0000-0000-000000000000', '全部', null, '', true, 0),
  ('1b000000-0000-0000-0000-000000000001', '北京', '1a000000-0000-0000-0000-000000000001', 'BJ', false, 1),
  ('1b000000-0000-0000-0000-000000000002', '广州', '1a000000-0000-0000-0000-000000000002', 'GZ', false, 2),
  ('1b000000-0000-0000-0000-000000000003', '深圳', '1a000000-0000-0000-0000-000000000002', 'SZ', false, 3),
  ('1b000000-0000-0000-0000-000000000004', '杭州', '1a000000-0000-0000-0000-000000000003', 'HZ', false, 4),
  ('1b000000-0000-0000-0000-000000000005', '宁波', '1a000000-0000-0000-0000-000000000003', 'NB', false, 5),
  ('1b000000-0000-0000-0000-000000000006', '上海', '1a000000-0000-0000-0000-000000000004', 'SH', false, 6),
  ('1b000000-0000-0000-0000-000000000007', '青岛', '1a000000-0000-0000-0000-000000000005', 'QD', false, 7);

insert into industry (id, parentid, industry, depth) values
  ('1', '0', '电子', 1),
  ('101', '1', '电子元器件', 2),
  ('10101', '101', '集成电路', 3),
  ('10102', '101', '电容器', 3),
  ('102', '1', '通讯产品', 2),
  ('10201', '102', '手机', 3),
  ('2', '0', '机械', 1),
  ('201', '2', '通用机械', 2),
  ('20101', '201', '泵', 3),
  ('20102', '201', '阀门', 3);

-- Field names of the company table (TableId c1...01) and the columns of the result list.
insert into c_fieldlegendname (tableid, field, legendname, defaultvalue, format, positionorder) values
  ('c1000000-0000-0000-0000-000000000001', 'FullName', '公司名称', '', '', 1),
  ('c1000000-0000-0000-0000-000000000001', 'Person', '联系人', '', '', 2),
  ('c1000000-0000-0000-0000-000000000001', 'Phone', '电话', '', '', 3),
  ('c1000000-0000-0000-0000-000000000001', 'MobilePhone', '手机', '', '', 4),
  ('c1000000-0000-0000-0000-000000000001', 'Fax', '传真', '', '', 5),
  ('c1000000-0000-0000-0000-000000000001', 'EmailAddress', '电子邮件', '', '', 6),
  ('c1000000-0000-0000-0000-000000000001', 'Address', '地址', '', '', 7),
  ('c1000000-0000-0000-0000-000000000001', 'PostalCode', '邮编', '', '', 8),
  ('c1000000-0000-0000-0000-000000000001', 'Web', '网址', '', '', 9),
  ('c1000000-0000-0000-0000-000000000001', 'Province', '省份', '', '', 10),
  ('c1000000-0000-0000-0000-000000000001', 'City', '城市', '', '', 11),
  ('c1000000-0000-0000-0000-000000000001', 'IndustryType', '行业', '', '', 12),
  ('c1000000-0000-0000-0000-000000000001', 'BusinessType', '经营模式', '', '', 13),
  ('c1000000-0000-0000-0000-000000000001', 'BusinessScope', '经营范围', '', '', 14),
  ('c1000000-0000-0000-0000-000000000001', 'ArtificialPerson', '法人代表', '', '', 15),
  ('c1000000-0000-0000-0000-000000000001', 'EmployeeNumber', '员工人数', '', '', 16),
  ('c1000000-0000-0000-0000-000000000001', 'AnnualRevenue', '年营业额', '', '', 17),
  ('c1000000-0000-0000-0000-000000000001', 'Description', '公司简介', '', '', 18);

insert into c_listview (headerfield, textalign, positionorder) values
  ('FullName', 'Left', 1), ('Person', 'Left', 2), ('Phone', 'Left', 3), ('MobilePhone', 'Left', 4),
  ('Fax', 'Left', 5), ('EmailAddress', 'Left', 6), ('Address', 'Left', 7), ('Province', 'Left', 8), ('City', 'Left', 9);

-- Users: trial / trial (UserType 1) and full / full (UserType 2), both activated; locked / locked (locked) and
-- newuser (registered, not activated yet, activation code ACT-1234), both UserType 1.
insert into users (userid, username, password, memberid, smsserviceid, phonecallserviceid, accountstatus, usertype,
  isactivated, startservicedate, fullname, person, emailaddress, telephonenumber) values
  ('a0000000-0000-0000-0000-000000000001', 'trial', encode(sha256(convert_to('trial', 'UTF8')), 'hex'),
   'b0000000-0000-0000-0000-000000000001', null, null, 1, 1, true, localtimestamp, '试用公司', '张三',
   'trial@127.0.0.1', '010-00000001'),
  ('a0000000-0000-0000-0000-000000000002', 'full', encode(sha256(convert_to('full', 'UTF8')), 'hex'),
   'b0000000-0000-0000-0000-000000000002', '9000001', '9000002', 1, 2, true, localtimestamp, '正式公司', '李四',
   'full@127.0.0.1', '010-00000002'),
  ('a0000000-0000-0000-0000-000000000003', 'locked', encode(sha256(convert_to('locked', 'UTF8')), 'hex'),
   'b0000000-0000-0000-0000-000000000003', null, null, 1, 1, true, localtimestamp, '锁定公司', '王五',
   'locked@127.0.0.1', '010-00000003');
update users set islocked = true where username = 'locked';
insert into users (userid, username, activatecode, usertype, isactivated, fullname, person, emailaddress)
values ('a0000000-0000-0000-0000-000000000004', 'newuser', 'ACT-1234', 1, false, '新用户公司', '赵六', 'new@127.0.0.1');

-- Companies of the central database.
insert into t_company (companyid, fullname, address, phone, fax, mobilephone, emailaddress, web, person,
  industrytype, industrytype1, industrytype2, businesstype, businessscope, employeenumber, province, city, url, fromweb, category, creationtime) values
  ('d0000000-0000-0000-0000-000000000001', '北京华星电子有限公司', '北京市海淀区中关村大街1号', '010-62000001', '010-62000002',
   '13800000001', 'sales@huaxing.example', 'www.huaxing.example', '王经理', '电子', '电子元器件', '集成电路', '生产型', '集成电路 电容器',
   '100-499', '北京', '北京', 'http://127.0.0.1/company/1', '127.0.0.1', '电子', localtimestamp - interval '2 days'),
  ('d0000000-0000-0000-0000-000000000002', '广州南方泵业有限公司', '广州市天河区天河路2号', '020-87000001', '',
   '', 'info@nanfang.example', '', '陈先生', '机械', '通用机械', '泵', '贸易型', '泵 阀门',
   '50-99', '广东', '广州', 'http://127.0.0.1/company/2', '127.0.0.1', '机械', localtimestamp - interval '40 days'),
  ('d0000000-0000-0000-0000-000000000003', '杭州西湖通讯设备厂', '杭州市西湖区文三路3号', '0571-88000001', '0571-88000002',
   '13900000003', '', 'www.xihu.example', '', '电子', '通讯产品', '手机', '生产型', '手机 电子通讯设备',
   '500-999', '浙江', '杭州', 'http://127.0.0.1/company/3', '127.0.0.1', '电子', localtimestamp);
-- The directory's companies came from plain GET pages (the search list opens Url with its Method).
update t_company set method = 'Get', postdata = '';
