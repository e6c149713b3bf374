-- Stand-in for the call collector's records: groups, cost periods, calls, users and report levels.
INSERT INTO nexo_groups VALUES (1, 'Congreso Medicina'), (2, 'Equipo Ventas'), (3, 'Grupo Coral');

-- grupo 1 con entrada (periodo abierto); grupo 2 con salida (periodo cerrado); grupo 3 sin periodo
INSERT INTO nexo_group_costs VALUES
  (1, '2026-12-01 08:00:00', NULL, 'Congreso diciembre'),
  (2, '2026-11-10 09:00:00', '2026-11-12 18:00:00', 'Visita noviembre');

INSERT INTO nexo_calls VALUES
  (1, '2026-11-30 20:00:00', '915550001', 60, 9.99),
  (1, '2026-12-01 09:15:00', '915550002', 120, 1.50),
  (1, '2026-12-02 11:30:00', '600550003', 300, 4.25),
  (2, '2026-11-11 10:00:00', '934440001', 90, 2.00),
  (2, '2026-11-12 12:00:00', '934440002', 30, 0.75),
  (2, '2026-11-13 12:00:00', '934440003', 45, 7.77);

INSERT INTO nexo_users VALUES ('admin', 9), ('guest', 0);

INSERT INTO nexo_reports VALUES
  ('ASP.nexogroupcheckinoutpage_aspx', 1),
  ('ASP.nexogroupcostpage_aspx', 1),
  ('ASP.nexohistorypage_aspx', 1);
