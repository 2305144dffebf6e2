-- 024 (data-sync adapter): the stand-in company's further data. Dates of the open invoices are relative
-- to the day the database is made, so the overdue dashboards always have something in each band.
UPDATE COMPANY SET TELEPHONE = '0191 000 0000', E_MAIL = 'office@standin.example', SALES_ANALYSIS_LABEL1 = 'Region',
  SALES_ANALYSIS_LABEL2 = 'Sector', SALES_ANALYSIS_LABEL3 = 'R' || char(1) || 'ep', PURCHASE_ANALYSIS_LABEL1 = 'Region',
  PURCHASE_ANALYSIS_LABEL2 = 'Category', PURCHASE_ANALYSIS_LABEL3 = '', VAT_SCHEME = 2, BUDGETING_METHOD = 0,
  CHART_OF_ACCOUNTS = 1;

UPDATE SALES_LEDGER SET CONTACT_NAME = 'Alan Baker', ADDRESS_1 = '1 Garage Lane', ADDRESS_5 = 'NE1 1AA',
  TELEPHONE = '0191 111 1111', E_MAIL = 'alan@abs.example', ANALYSIS_1 = 'North', ACCOUNT_STATUS = 2, CREDIT_LIMIT = 1000,
  FOREIGN_BALANCE = 0 WHERE ACCOUNT_REF = 'ABS001';
UPDATE SALES_LEDGER SET CONTACT_NAME = 'Beth Rowe', ADDRESS_1 = '2 Bronze Street', ADDRESS_5 = 'NE2 2BB',
  TELEPHONE = '0191 222 2222', TELEPHONE_2 = '07700 900222', E_MAIL = 'accounts@bronze.example',
  WEB_ADDRESS = 'www.bronze.example', TWITTER = '@bronzeltd', LINKEDIN = 'bronze-ltd', FACEBOOK = 'https://www.facebook.com/bronzeltd',
  ANALYSIS_1 = 'North', ANALYSIS_2 = 'Retail', ANALYSIS_3 = 'BR', ACCOUNT_STATUS = 0, CREDIT_LIMIT = 5000,
  FOREIGN_BALANCE = 700 WHERE ACCOUNT_REF = 'BRO001';
UPDATE SALES_LEDGER SET CONTACT_NAME = 'Carl Carlsson', ADDRESS_1 = 'Storgatan 3', ADDRESS_5 = 'not a postcode!',
  TELEPHONE = '+46 8 123 456', E_MAIL = 'carl@carlsson.example', ACCOUNT_STATUS = 1, CREDIT_LIMIT = 2000,
  FOREIGN_BALANCE = 360 WHERE ACCOUNT_REF = 'CAR001';
UPDATE SALES_LEDGER SET CONTACT_NAME = 'Hilda Holt', ADDRESS_1 = '4 High Street', ADDRESS_5 = 'SW1A 1AA',
  TELEPHONE = 'call: reception!', E_MAIL = 'hilda at holt', ACCOUNT_STATUS = 0, CREDIT_LIMIT = 500,
  FOREIGN_BALANCE = 120 WHERE ACCOUNT_REF = 'HOL001';
UPDATE PURCHASE_LEDGER SET CONTACT_NAME = 'Sam Supply', ADDRESS_1 = '5 Depot Road', ADDRESS_5 = 'LS1 5SS',
  TELEPHONE = '0113 555 5555', E_MAIL = 'sales@supplies.example', ANALYSIS_1 = 'Yorkshire', ACCOUNT_STATUS = 0,
  CREDIT_LIMIT = 3000, FOREIGN_BALANCE = 300 WHERE ACCOUNT_REF = 'SUP001';
UPDATE PURCHASE_LEDGER SET CONTACT_NAME = 'Eva Teile', ADDRESS_5 = '10115', E_MAIL = 'eva@parts.example',
  ACCOUNT_STATUS = 0, CREDIT_LIMIT = 0, FOREIGN_BALANCE = 0 WHERE ACCOUNT_REF = 'SUP002';
UPDATE PURCHASE_LEDGER SET ACCOUNT_STATUS = 0, CREDIT_LIMIT = 0, FOREIGN_BALANCE = 0 WHERE ACCOUNT_REF = 'SUP003';

INSERT INTO NOMINAL_LEDGER (ACCOUNT_REF, NAME, ACCOUNT_TYPE, INACTIVE_FLAG) VALUES ('1210', 'Petty Cash', 2, 0),
  ('1240', 'Company Credit Card', 2, 0), ('4100', 'Export Sales', 1, 0), ('4900', 'Other Sales', 1, 0),
  ('6000', 'Direct Labour', 1, 0), ('7100', 'Rent', 1, 0), ('8000', 'Depreciation', 1, 0);
UPDATE NOMINAL_LEDGER SET RECORD_MODIFY_DATE = '2024-04-01 09:00:00';
UPDATE NOMINAL_LEDGER SET RECORD_MODIFY_DATE = '2024-06-01 09:00:00' WHERE ACCOUNT_REF = '1210';
UPDATE NOMINAL_LEDGER SET BALANCE_BF = 500, BALANCE_MTH1 = 1200, BALANCE_MTH2 = -300 WHERE ACCOUNT_REF = '1100';
UPDATE NOMINAL_LEDGER SET BALANCE_BF = 1000, BALANCE_MTH1 = -650 WHERE ACCOUNT_REF = '1200';
UPDATE NOMINAL_LEDGER SET BALANCE_BF = -400, BALANCE_MTH1 = -300 WHERE ACCOUNT_REF = '2100';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH1 = -1000, BALANCE_MTH2 = -1500, PRIOR_YR_MTH1 = -800, PRIOR_YR_MTH2 = -900,
  BUDGET_MTH1 = 1200, BUDGET_MTH2 = 1200, BUDGET_MTH3 = 1200 WHERE ACCOUNT_REF = '4000';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH1 = -200, BUDGET_MTH1 = 100 WHERE ACCOUNT_REF = '4100';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH2 = -50 WHERE ACCOUNT_REF = '4900';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH1 = 300, PRIOR_YR_MTH1 = 200 WHERE ACCOUNT_REF = '5010';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH1 = 100 WHERE ACCOUNT_REF = '6000';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH1 = 250, BALANCE_MTH2 = 250, BUDGET_MTH1 = 300, BUDGET_MTH2 = 300 WHERE ACCOUNT_REF = '7100';
UPDATE NOMINAL_LEDGER SET BALANCE_MTH3 = 75 WHERE ACCOUNT_REF = '8000';

INSERT INTO BANK VALUES ('1200', 'Cheque Account', '40-00-00', '12345678', 350, '2024-05-01 10:00:00'),
  ('1210', 'Cash Account', '', '', 20, NULL), ('1240', 'Credit Card Account', '', '4000', -80, '2024-03-01 12:00:00');
INSERT INTO ACCOUNT_STATUS VALUES (1, 'Open', 0), (2, 'See Notes', 0), (3, 'Closed', 1);
INSERT INTO FINANCIAL_PERIOD VALUES (1, 'April 2024'), (2, 'May 2024'), (3, 'June 2024'), (4, 'July 2024'),
  (5, 'August 2024'), (6, 'September 2024'), (7, 'October 2024'), (8, 'November 2024'), (9, 'December 2024'),
  (10, 'January 2025'), (11, 'February 2025'), (12, 'March 2025'), (13, 'Year Complete');
INSERT INTO CHART_OF_ACCOUNTS VALUES (1, 'Default Layout of Accounts');
INSERT INTO COA_CATEGORY VALUES (1, 1, 'Sales'), (1, 2, 'Purchases'), (1, 3, 'Direct Expenses'), (1, 4, 'Overheads'),
  (1, 5, 'Fixed Assets'), (1, 6, 'Current Assets'), (1, 7, 'Current Liabilities'), (1, 10, 'Depreciation');
INSERT INTO COA_RANGE VALUES (1, 1, 1, 'Product Sales', '4000', '4099', 1), (1, 2, 1, 'Export Sales', '4100', '4199', 2),
  (1, 3, 1, 'Sales Discounts', '4200', '4299', 3), (1, 4, 1, 'Other Sales', '4900', '4999', 4),
  (1, 5, 2, 'Purchases', '5000', '5299', 5), (1, 6, 3, 'Direct Expenses', '6000', '6999', 6),
  (1, 7, 4, 'Overheads', '7000', '7999', 7), (1, 8, 10, 'Depreciation', '8000', '8099', 8),
  (1, 9, 5, 'Property', '0010', '0999', 9), (1, 10, 6, 'Debtors and Bank', '1000', '1999', 10),
  (1, 11, 7, 'Creditors and Tax', '2000', '2999', 11);
INSERT INTO ADVANCED_BUDGET VALUES ('4000', 1, 2025, 1, 900, 0), ('7100', 1, 2025, 1, 250, 0), ('', 1, 2025, 1, 600, 4);

-- Sales: an invoice part paid (split 1 by receipt split 2), one just overdue, one long overdue; a purchase
-- invoice; a bank payment and a journal.
INSERT INTO AUDIT_HEADER VALUES
  (1, 'SI', 'BRO001', NULL, date('now', '-50 days'), date('now', '-40 days'), 'INV001', 'Shelving', 1000, 200, 700, 'N', 1, 0),
  (2, 'SR', 'BRO001', '1200', date('now', '-35 days'), NULL, 'BACS', 'Part payment', 500, 0, 0, 'Y', 1, 0),
  (3, 'SI', 'HOL001', NULL, date('now', '-20 days'), date('now', '-10 days'), 'INV002', 'Brackets', 100, 20, 120, 'N', 1, 0),
  (4, 'SI', 'CAR001', NULL, date('now', '-120 days'), date('now', '-100 days'), 'INV003', 'Export order', 300, 60, 360, 'N', 2, 0),
  (5, 'PI', 'SUP001', NULL, date('now', '-15 days'), date('now', '-5 days'), 'P-778', 'Timber', 250, 50, 300, 'N', 1, 0),
  (6, 'BP', NULL, '1200', '2024-04-05', NULL, 'DD', 'Office rent', 250, 50, 0, 'Y', 1, 0),
  (7, 'JD', NULL, NULL, '2024-06-30', NULL, 'JNL1', 'Depreciation', 75, 0, 0, 'Y', 1, 0);
INSERT INTO AUDIT_SPLIT VALUES
  (1, 1, 'SI', '4000', 1, 1, 2, date('now', '-50 days'), date('now', '-40 days'), 'Shelving', 1000, 200, '1', 500, 700, 'N', 0),
  (2, 2, 'SR', '1200', 0, 0, 0, date('now', '-35 days'), NULL, 'Part payment', -500, 0, '9', 500, 0, 'Y', 0),
  (3, 3, 'SI', '4000', 0, 0, 0, date('now', '-20 days'), date('now', '-10 days'), 'Brackets', 100, 20, '1', 0, 120, 'N', 0),
  (4, 4, 'SI', '4100', 0, 0, 0, date('now', '-120 days'), date('now', '-100 days'), 'Export order', 300, 60, '1', 0, 360, 'N', 0),
  (5, 5, 'PI', '5010', 0, 0, 0, date('now', '-15 days'), date('now', '-5 days'), 'Timber', 250, 50, '1', 0, 300, 'N', 0),
  (6, 6, 'BP', '7100', 0, 0, 0, '2024-04-05', NULL, 'Office rent', 250, 50, '1', 300, 0, 'Y', 0),
  (7, 7, 'JD', '8000', 0, 0, 0, '2024-06-30', NULL, 'Depreciation', 75, 0, '9', 0, 0, 'Y', 0);
INSERT INTO AUDIT_USAGE VALUES (1, 1, 2, 500, date('now', '-35 days')), (2, 2, 1, -500, date('now', '-35 days'));
INSERT INTO CONTACT_HISTORY VALUES (1, 'C', 'BRO001', date('now', '-5 days'), 'Payment chase', 'Called about INV001', 'Beth Rowe'),
  (2, 'S', 'SUP001', date('now', '-3 days'), 'Delivery', 'Timber delivered ' || char(7) || 'late', 'Sam Supply');
