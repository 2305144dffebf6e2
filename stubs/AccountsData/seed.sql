-- The stand-in company: a small made-up data set.
INSERT INTO COMPANY VALUES ('Stand-in Trading Ltd', '2100', '1100', '2201', '2200', 1, '9', '2024-03-31', '4', '2024');
INSERT INTO CIS_SETTINGS VALUES ('2210', '2220', '5010', '5020', '5030', '5040', '2230');
INSERT INTO NOMINAL_LEDGER VALUES
  ('0010', 'Freehold Property', 1, 0), ('1100', 'Debtors Control Account', 4, 0), ('1200', 'Bank Current Account', 2, 0),
  ('2100', 'Creditors Control Account', 4, 0), ('2200', 'Sales Tax Control Account', 4, 0), ('4000', 'Sales Type A', 1, 0),
  ('4009', 'Discounts Allowed', 3, 0), ('5010', 'CIS Labour', 1, 0), ('7900', 'Old Expenses', 1, 1);
INSERT INTO CURRENCY VALUES (1, 'GBP', 'Pound Sterling', '£', 1), (2, 'EUR', 'Euro', '€', 0);
INSERT INTO SALES_LEDGER VALUES ('ABS001', 'ABS Garages', 1, 1, 1), ('BRO001', 'Bronze Ltd', 0, 0, 1),
  ('CAR001', 'Carlsson AB', 0, 0, 2), ('HOL001', 'Holt Stores', 1, 0, 1);
INSERT INTO PURCHASE_LEDGER VALUES ('SUP001', 'Supplies Direct', 0, 1, 1), ('SUP002', 'Euro Parts', 1, 0, 2), ('SUP003', '', 0, 0, 1);
INSERT INTO DEPARTMENT VALUES ('0', 'Default'), ('1', 'Sales');
INSERT INTO PROJECT VALUES ('P1', 'Kitchen Refit', 1), ('P2', 'Closed Job', 3), ('P3', 'Completed Job', 4), ('P4', 'Roof', 2);
INSERT INTO PROJECT_COST_CODE VALUES ('LAB', 'Labour'), ('MAT', 'Materials');
INSERT INTO FUND VALUES (1, 'General Fund'), (2, 'Building Fund');
INSERT INTO TAX_CODE VALUES ('0', 'T0', 0.0, 1), ('1', 'T1', 20.0, 1), ('2', 'T2', 0.0, 0), ('9', 'T9', 0.0, 0);
