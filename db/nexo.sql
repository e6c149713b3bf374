CREATE TABLE nexo_groups (
  group_id INT NOT NULL PRIMARY KEY,
  group_name VARCHAR(100) NOT NULL
);

CREATE TABLE nexo_group_costs (
  group_id INT NOT NULL,
  cost_begin_datetime DATETIME NOT NULL,
  cost_end_datetime DATETIME NULL,
  cost_period_name VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (group_id, cost_begin_datetime)
);

CREATE TABLE nexo_calls (
  group_id INT NOT NULL,
  call_datetime DATETIME NOT NULL,
  dialed_number VARCHAR(30) NOT NULL,
  duration INT NOT NULL,
  cost DECIMAL(10,2) NOT NULL
);

CREATE TABLE nexo_users (
  user_name VARCHAR(50) NOT NULL PRIMARY KEY,
  user_level INT NOT NULL
);

CREATE TABLE nexo_reports (
  report_name VARCHAR(100) NOT NULL PRIMARY KEY,
  report_level INT NOT NULL
);
